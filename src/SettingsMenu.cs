/*
 * Builds the options page from the settings held by SettingsWardrobe and moves the player between
 * this page, the two rebind menus and whichever menu opened it. Initialize builds the rows from
 * GenerateMenuOptions and ties selection changes to UpdateHighlight. Each entry through MenuEnter
 * sets the title and refreshes every row. ActivateInMainMenu records which menu opened the page,
 * and GoBack reads that later, so it must run before Back or GoBack is used. The page receives UI
 * input only while the component is enabled.
 */
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;

/// <summary>
/// The options page: one row per preference in SettingsWardrobe, cycled with left/right and applied
/// and saved at once, then buttons to the controller and keyboard rebind menus and Back.
/// </summary>
public class SettingsMenu : Menu
{
    public GameObject settingOptionPrefab;
    public RebindMenu joystickRebindMenu;
    public RebindMenu keyboardRebindMenu;
    [EventRef]
    public string toggleSound = "event:/UI/ui_options_toggle";

    /// <summary>
    /// Opened from the main menu (Back returns there) or from the pause menu.
    /// </summary>
    private bool inMainMenu;

    protected override void Initialize()
    {
        // A LittleMenu that is already assigned is reused, and one is created only when the field
        // is null.
        if (this.littleMenu == null)
            this.littleMenu = new LittleMenu();
        this.BuildRows(this.GenerateMenuOptions(), this.settingOptionPrefab);
        this.littleMenu.onSelectionChange += this.UpdateHighlight;
        this.initialized = true;
    }

    protected override List<SettingsPadding> GenerateMenuOptions()
    {
        SettingsWardrobe w = SettingsWardrobe.Instance;
        List<SettingsPadding> elements = new List<SettingsPadding>();
        // The order of this array is the order of the option rows on screen. After them come a
        // padding row, each rebind button whose menu is assigned, another padding row and Back.
        SettingInfo[] settings = { w.FullScreen, w.ScreenResolution, w.GraphicsQuality, w.SfxVolume, w.MusicVolume, w.Language,
            w.RunToggle, w.BendToggle, w.WingsToggle, w.ZoomToggle, w.Vibration, w.CameraFocus, w.LegibleTodoFont, w.LegibleSettingsFont };
        foreach (SettingInfo setting in settings)
            elements.Add(new SettingsOption(setting, false, this.toggleSound, true));
        elements.Add(new SettingsPadding());
        if (this.joystickRebindMenu != null)
            elements.Add(new SettingsButton("REBIND_TITLE", () => this.OpenRebindMenu(this.joystickRebindMenu)));
        if (this.keyboardRebindMenu != null)
            elements.Add(new SettingsButton("REBIND_KEYBOARD_TITLE", () => this.OpenRebindMenu(this.keyboardRebindMenu)));
        elements.Add(new SettingsPadding());
        elements.Add(new SettingsButton("BACK", this.GoBack, this.exitMenuSound));
        return elements;
    }

    public void ActivateInMainMenu(bool inMainMenu)
    {
        this.inMainMenu = inMainMenu;
        if (inMainMenu)
            MainMenuBase.SetCurrentScreen(this);
        this.MenuEnter();
        // MenuEnter runs first, so the rows are refreshed before the cursor is reset to row 0, the
        // full-screen option.
        this.littleMenu.SetCurrentSelection(0, true);
    }

    /// <summary>
    /// Coming back from a rebind menu keeps the selection on its button.
    /// </summary>
    public void ActivateFromRebind()
    {
        this.MenuEnter();
    }

    public override void MenuEnter()
    {
        base.MenuEnter();
        if (this.titleText != null)
            this.titleText.ChangeText("SETTINGS_TITLE");
        this.RefreshAll();
    }

    private void OpenRebindMenu(RebindMenu rebindMenu)
    {
        // Leaving inMainMenu unchanged means GoBack still returns to the original opener after a
        // trip through a rebind menu.
        this.MenuExit();
        rebindMenu.MenuEnter();
    }

    public void GoBack()
    {
        this.MenuExit();
        // inMainMenu stays false until ActivateInMainMenu(true) runs, so by default Back goes to
        // the pause menu.
        if (this.inMainMenu)
            MainMenuBase.instance.mainMenu.Activate();
        else
            InGameUI.instance.pauseMenu.Activate();
    }

    public override void Back()
    {
        this.GoBack();
        // GoBack, which the BACK row calls, plays no sound itself, so Back plays the exit sound
        // here when one is set.
        if (!string.IsNullOrEmpty(this.exitMenuSound))
            AudioManager.TriggerOneShotEvent(this.exitMenuSound);
    }

    public void OnEnable()
    {
        UIInputManager.Subscribe(this);
    }

    public void OnDisable()
    {
        UIInputManager.Unsubscribe(this);
    }
}
