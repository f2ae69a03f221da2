using System;
using System.Collections.Generic;

/// <summary>
/// Text for each localisation key in the current language. A key without a text in that language
/// falls back to English, and an unknown key is shown as it is.
/// </summary>
public static class LocalizationManager
{
    private static LocalizationLanguage _language;

    /// <summary>
    /// Told after the language changes, so shown texts can be looked up again.
    /// </summary>
    public static Action onLanguageChanged;

    /// <summary>
    /// Set by LanguageSetting.Apply.
    /// </summary>
    public static LocalizationLanguage language
    {
        get { return _language; }
        set
        {
            if (_language == value)
                return;
            _language = value;
            if (onLanguageChanged != null)
                onLanguageChanged();
        }
    }

    /// <summary>
    /// Texts by key, in the order of LocalizationLanguage; a missing or null entry means English.
    /// </summary>
    private static readonly Dictionary<string, string[]> texts = new Dictionary<string, string[]>
    {
        { "BACK", new[] { "Back", "Retour", "Zurück", "Volver" } },
        { "SETTINGS_TITLE", new[] { "Options", "Options", "Optionen", "Opciones" } },
        { "SETTING_ON", new[] { "On", "Oui", "An", "Sí" } },
        { "SETTING_OFF", new[] { "Off", "Non", "Aus", "No" } },
        { "SETTING_LANGUAGE", new[] { "Language", "Langue", "Sprache", "Idioma" } },
        { "SETTING_SFX", new[] { "Sound effects", "Effets sonores", "Soundeffekte", "Efectos de sonido" } },
        { "SETTING_MUSIC", new[] { "Music", "Musique", "Musik", "Música" } },
        { "SAVE_EMPTY", new[] { "Empty", "Vide", "Leer", "Vacío" } },
        { "SAVE_ERASESELECT", new[] { "Erase", "Effacer", "Löschen", "Borrar" } },
        { "SETTING_FULLSCREEN", new[] { "Full screen" } },
        { "SETTING_RESOLUTION", new[] { "Resolution" } },
        { "SETTING_QUALITY", new[] { "Graphics quality" } },
        { "SETTING_RUN_TOGGLE", new[] { "Toggle run" } },
        { "SETTING_BEND_TOGGLE", new[] { "Toggle neck bend" } },
        { "SETTING_WINGS_TOGGLE", new[] { "Toggle wings" } },
        { "SETTING_ZOOM_TOGGLE", new[] { "Toggle zoom" } },
        { "SETTING_VIBRATION", new[] { "Vibration" } },
        { "SETTING_CAMERA_FOCUS", new[] { "Camera ignores people" } },
        { "SETTING_LEGIBLE_FONT", new[] { "Legible to-do font" } },
        { "SETTING_LEGIBLE_SETTINGS_FONT", new[] { "Legible menu font" } },
        { "REBIND_TITLE", new[] { "Controller" } },
        { "REBIND_KEYBOARD_TITLE", new[] { "Keyboard and mouse" } },
        { "REBIND_RESET", new[] { "Reset to default" } },
        { "REBIND_MISSING_BINDING", new[] { "Every action needs a binding" } },
        { "REBIND_MISSING_CONTROLLER", new[] { "No controller connected" } },
        { "REBIND_MOVE_STICK", new[] { "Move with" } },
        { "REBIND_LEFT_STICK", new[] { "Left stick" } },
        { "REBIND_RIGHT_STICK", new[] { "Right stick" } },
        { "REBIND_UP", new[] { "Up" } },
        { "REBIND_DOWN", new[] { "Down" } },
        { "REBIND_LEFT", new[] { "Left" } },
        { "REBIND_RIGHT", new[] { "Right" } },
        { "REBIND_MOUSE_MOVE", new[] { "Move to mouse" } },
        { "ACTION_RUN", new[] { "Run" } },
        { "ACTION_GRAB", new[] { "Grab" } },
        { "ACTION_HONK", new[] { "Honk" } },
        { "ACTION_BEND", new[] { "Bend neck" } },
        { "ACTION_FLAP", new[] { "Flap wings" } },
        { "ACTION_ZOOMIN", new[] { "Zoom in" } },
        { "ACTION_ZOOMOUT", new[] { "Zoom out" } },
        { "GOAL_TOOLATE", new[] { "Too late" } },
    };

    /// <summary>
    /// The speedy goal's minutes left (SpeedyGoal.goalMinutesLeft), for each number its timer can show.
    /// </summary>
    static LocalizationManager()
    {
        for (int n = 0; n <= 10; n++)
            texts["GOAL_" + n + "MINUTES"] = new[] { n == 1 ? "1 minute" : n + " minutes" };
    }

    public static string GetLocalizedValue(string key)
    {
        string[] values;
        if (key == null || !texts.TryGetValue(key, out values))
            return key;
        int i = (int)language;
        return i < values.Length && values[i] != null ? values[i] : values[0];
    }

    /// <summary>
    /// Carries the formatting tags that start currentText (such as a font tag) over to
    /// localizedBase; a text that already starts with them is returned as it is.
    /// </summary>
    public static string GetTransferedText(string localizedBase, string currentText)
    {
        if (string.IsNullOrEmpty(currentText) || localizedBase == null)
            return localizedBase;
        int end = 0;
        while (end < currentText.Length && currentText[end] == '<')
        {
            int close = currentText.IndexOf('>', end);
            if (close < 0)
                break;
            end = close + 1;
        }
        string tags = currentText.Substring(0, end);
        return localizedBase.StartsWith(tags, StringComparison.Ordinal) ? localizedBase : tags + localizedBase;
    }
}
