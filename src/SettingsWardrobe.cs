/*
 * Holds the player's settings objects and exposes static shortcuts that turn their stored int
 * values into booleans, modes or a language. Values are kept as PlayerPrefs ints by key, and
 * LoadPreference returns -1 when a key was never saved. The first wardrobe's Awake becomes the
 * static instance; Start builds the settings once across all wardrobes, guarded by a static flag,
 * then raises OnPreferencesLoadedEvent. The static getters dereference Instance and its settings,
 * so they need Start to have finished; Reapply later reloads and applies each setting.
 */
using Rewired;
using System;
using UnityEngine;


public class SettingsWardrobe : MonoBehaviour
{
    private static SettingsWardrobe _instance;

    /// <summary>
    /// Default for LoadPreference, so callers can tell a never-saved key from a saved 0 or 1.
    /// </summary>
    private const int UNSET_PREFERENCE_VALUE = -1;

    public static SettingsWardrobe Instance => _instance;

    /// <summary>
    /// Static, so the guard in Start holds for every wardrobe; set only after InitPreferences has
    /// built all settings.
    /// </summary>
    public static bool Iniitialised { get; private set; }
    
    // accessibility
    public FullScreenSetting FullScreen { get; private set; }
    public ResolutionSetting ScreenResolution { get; private set; }
    public QualitySetting GraphicsQuality { get; private set; }
    public VolumeSetting SfxVolume { get; private set; }
    public VolumeSetting MusicVolume { get; private set; }
    public LanguageSetting Language { get; private set; }
    public ToggleSetting RunToggle { get; private set; }
    public ToggleSetting BendToggle { get; private set; }
    public ToggleSetting WingsToggle { get; private set; }
    public ToggleSetting ZoomToggle { get; private set; }
    public VibrationSetting Vibration { get; private set; }
    public CameraFocusSetting CameraFocus { get; private set; }
    public LegibleFontSetting LegibleTodoFont { get; private set; }
    public LegibleSettingsFontSetting LegibleSettingsFont { get; private set; }

    public SwapMoveStickSetting SwappedMoveStick { get; private set; }


    /// <summary>
    /// Raised at most once, right after the first wardrobe builds its settings; handlers added
    /// afterwards are not called.
    /// </summary>
    public static System.Action OnPreferencesLoadedEvent;

    public static bool UseLegibleFont
    {
        // Value 1 means on; any other value, including the unset -1, reads as off. The toggle
        // getters below follow the same rule.
        get { return Instance.LegibleTodoFont.Value == 1 ? true : false; }
    }

    public static bool UseLegibleSettingsFont
    {
        // Only getter that checks its setting for null, returning false before Start; the others
        // throw until the settings exist.
        get { return Instance.LegibleSettingsFont == null ? false : Instance.LegibleSettingsFont.Value == 1 ? true : false; }
    }

    public static GooseNeck.ToggleMode BendNeckIsToggled
    {
        // 1 maps to AlwaysToggle; every other value maps to AlwaysHold.
        get { return Instance.BendToggle.Value == 1 ? GooseNeck.ToggleMode.AlwaysToggle : GooseNeck.ToggleMode.AlwaysHold; }
    }


    public static bool RunIsToggled
    {
        get { return Instance.RunToggle.Value == 1; }

    }


    public static bool FlapIsToggled
    {
        get { return Instance.WingsToggle.Value == 1; }
    }

    public static bool ZoomIsToggle
    {
        get { return Instance.ZoomToggle.Value == 1; }
    }

    public static bool RumbleDisabled
    {
        // Here a stored 1 means rumble is turned off.
        get { return Instance.Vibration.Value == 1 ? true : false; }

    }


    public static bool CameraIsIgnoringPeople
    {
        get { return Instance.CameraFocus.Value == 1 ? true : false; }
    }


    public static LocalizationLanguage LanguagePreference
    {
        get { return LanguageSetting.IntToLanguage(Instance.Language.Value); }
    }

    /// <summary>
    /// Unlike the other getters, this setting is read per joystick.
    /// </summary>
    public static bool UseRightStick(Joystick joystick)
    {
        return Instance.SwappedMoveStick.GetValue(joystick) == 1;
    }
    public static void SavePreference(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// Returns defaultValue, -1 unless given, when the key is absent.
    /// </summary>
    public static int LoadPreference(string key, int defaultValue = UNSET_PREFERENCE_VALUE)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    void Awake()
    {
        // A later wardrobe builds no settings (see Start), so the first one stays the instance.
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {
        // this only gets called once even if it is reactivated
        if (Iniitialised)
        {
            return;
        }

        // Only constructs the settings; Reapply is not called here.
        InitPreferences();

        Iniitialised = true;
        // Invoked after the flag is set, so handlers see Iniitialised as true and can read the
        // settings.
        OnPreferencesLoadedEvent?.Invoke();
       
    }

    private void InitPreferences()
    {
        FullScreen = new FullScreenSetting();
        ScreenResolution = new ResolutionSetting();
        GraphicsQuality = new QualitySetting();
        SfxVolume = new VolumeSetting("SETTING_SFX", new string[] { "Bus:/sfx", "Bus:/continuous" });
        MusicVolume = new VolumeSetting("SETTING_MUSIC", new string[] { "Bus:/music" });
        Language = new LanguageSetting();
        RunToggle = new ToggleSetting("SETTING_RUN_TOGGLE");
        BendToggle = new ToggleSetting("SETTING_BEND_TOGGLE");
        WingsToggle = new ToggleSetting("SETTING_WINGS_TOGGLE");
        ZoomToggle = new ToggleSetting("SETTING_ZOOM_TOGGLE");
        Vibration = new VibrationSetting();
        CameraFocus = new CameraFocusSetting();
        LegibleTodoFont = new LegibleFontSetting();
        LegibleSettingsFont = new LegibleSettingsFontSetting();
        SwappedMoveStick = new SwapMoveStickSetting();
    }

    /// <summary>
    /// Needs InitPreferences to have run; each setting is loaded and then applied before the next
    /// one, in the listed order.
    /// </summary>
    public void Reapply()
    {
        FullScreen.Load();
        FullScreen.Apply();
        ScreenResolution.Load();
        ScreenResolution.Apply();
        GraphicsQuality.Load();
        GraphicsQuality.Apply();
        SfxVolume.Load();
        SfxVolume.Apply();
        MusicVolume.Load();
        MusicVolume.Apply();
        Language.Load();
        Language.Apply();
        RunToggle.Load();
        RunToggle.Apply();
        BendToggle.Load();
        BendToggle.Apply();
        WingsToggle.Load();
        WingsToggle.Apply();
        ZoomToggle.Load();
        ZoomToggle.Apply();
        Vibration.Load();
        Vibration.Apply();
        CameraFocus.Load();
        CameraFocus.Apply();   
        LegibleTodoFont.Load();
        LegibleTodoFont.Apply();
        LegibleSettingsFont.Load();
        LegibleSettingsFont.Apply();
        SwappedMoveStick.Load();
        SwappedMoveStick.Apply();
    }
}
