/*
 * Drives the main menu, pause menu, save slots, erase dialogs and credits with scripted presses
 * and frames. Each test checks which menus are enabled, what the log records and which save files
 * exist. PlayAndQuitToMainMenu and StartCredits are the shared routes. Their press counts rely on
 * the menus' row order, and their frame counts wait for wipes and animations to finish. Objects
 * are found by scene name through Active and Button, and mod event handlers are removed in
 * finally.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : TestEngine
{
    MainMenuBase menus => scene.mainMenuBase;
    /// <summary>
    /// Uses activeInHierarchy, so an object under an inactive parent counts as hidden.
    /// </summary>
    bool Active(string name) => scene.named[name].activeInHierarchy;
    MouseableButton Button(string name) => scene.named[name + "Button"].GetComponent<MouseableButton>();
    string SavePath => Path.Combine(folder, "Data", "savegame0.save");

    /// <summary>Plays a new game in slot 0, then pause, quit, confirm, and waits out the wipe.</summary>
    void PlayAndQuitToMainMenu()
    {
        StartGame();
        // Two downs reach quit, left moves the confirm dialog off back, and thirty frames cover
        // the wipe back to the main menu.
        Play("press pause", "press down", "press down", "press confirm", "press left", "press confirm", "frames 30");
    }

    [Fact]
    public void SplashThenMainMenuMovesWithoutWrappingAndBeginStartsTheGame()
    {
        StartScene();
        var uiCamera = scene.named["UICamera"].GetComponent<Camera>();
        Assert.True(menus.splashScreenMenu.enabled && menus.gameObject.activeSelf);
        Assert.True(scene.baseManager.isInMenu && uiCamera.enabled);
        Assert.Equal("main menu", RichPresenceManager.presence);
        Assert.Equal(1, CountLines("[sound] event:/music/menu"));

        Play("press confirm");
        Assert.True(menus.mainMenu.enabled && !menus.splashScreenMenu.enabled);
        // Up on the first row does not wrap, so Begin stays highlighted.
        Play("press up");
        Assert.True(Active("BeginHighlight"));
        Play("press down", "press down", "press down", "press down");
        Assert.True(Active("QuitHighlight") && !Active("BeginHighlight"));
        // Four downs but only three ui_move sounds: the press at Quit, the last row, neither moves
        // the cursor nor plays a sound.
        Assert.Equal(3, CountLines("event:/UI/ui_move"));

        Play("press up", "press up", "press up", "press confirm");
        Assert.True(menus.saveMenu.enabled && !menus.mainMenu.enabled);
        // Two frames let the game start in slot 0 before the gameplay maps, music and hidden menu
        // are checked.
        Play("press confirm", "frames 2");
        Assert.Equal(0, SaveManager.instance.currentSlot);
        Assert.False(menus.gameObject.activeSelf);
        Assert.False(scene.baseManager.isInMenu || uiCamera.enabled);
        Assert.Equal(1, CountLines("Setting controller maps to Gameplay Mode"));
        Assert.Equal(1, CountLines("[sound] event:/music/main"));
        Assert.Equal(0, CountLines("Exception"));
    }

    [Fact]
    public void MainMenuStaysHiddenWhenTheMainSceneIsLoaded()
    {
        // The main scene is registered and loaded before StartScene, and with it loaded the menu
        // stays hidden.
        UnityEngine.SceneManagement.SceneManager.Register(SceneList.mainScene, () => { });
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneList.mainScene);
        StartScene();
        Assert.False(menus.gameObject.activeSelf);
    }

    [Fact]
    public void QuitConfirmStartsOnBackSoAQuickConfirmDoesNotQuit()
    {
        StartScene();
        Play("press confirm", "press down", "press down", "press down", "press confirm");
        Assert.True(menus.quitConfirmMenu.enabled);
        // The dialog starts on back, so an immediate confirm returns to the main menu. Later, up
        // selects quit.
        Play("press confirm");
        Assert.True(menus.mainMenu.enabled && !menus.quitConfirmMenu.enabled);
        Play("press confirm", "press up", "press confirm");
        Assert.Equal(1, CountLines("Application.Quit"));
    }

    [Fact]
    public void SaveSlotsShowTheirTimeOrEmpty()
    {
        PlayAndQuitToMainMenu();
        Assert.True(File.Exists(SavePath));
        Play("press confirm");
        // Slot 0 shows its saved time text. Slot 1 has no file and shows the localized empty
        // label.
        Assert.Equal(SaveMenu.GetTimeDescription(0), menus.saveMenu.slotTexts[0].text);
        Assert.Equal(LocalizationManager.GetLocalizedValue(SaveMenu.empty), menus.saveMenu.slotTexts[1].text);
    }

    [Fact]
    public void PauseOpensWithTheModEventsAndQuitsToTheMainMenuThroughTheWipe()
    {
        int paused = 0, toggled = 0;
        EventHandler<EventArgs> onPaused = (s, e) => paused++, onToggle = (s, e) => toggled++;
        UntitledGooseAPI.OnGamePaused += onPaused;
        UntitledGooseAPI.OnPauseToggle += onToggle;
        try
        {
            StartGame();
            Play("press pause");
            Assert.True(InGameUI.instance.pauseMenu.enabled);
            // Pausing stops time by setting timeScale to 0.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(1, paused);

            Play("press down", "press down", "press confirm");
            // The third row opens a wait menu, and back returns to the pause menu.
            Assert.True(InGameUI.instance.pauseMenu.waitMenu.enabled && !InGameUI.instance.pauseMenu.enabled);
            Play("press back");
            Assert.True(InGameUI.instance.pauseMenu.enabled && !InGameUI.instance.pauseMenu.waitMenu.enabled);

            Play("press down", "press down", "press confirm", "press left", "press confirm", "frames 10");
            Assert.False(menus.gameObject.activeSelf);
            // Ten frames in, the menus are hidden but the game is not yet unloaded while the wipe
            // runs. Twenty more frames finish the return.
            Assert.Equal(0, CountLines("Unloading game"));
            Play("frames 20");
            Assert.True(menus.mainMenu.enabled && scene.baseManager.isInMenu);
            Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByPath(SceneList.mainScene).IsValid());
            Assert.False(InGameUI.instance.enabled);
            Assert.True(File.Exists(SavePath));
            Assert.Equal(1, paused);
            // OnPauseToggle fires once on pausing and once on leaving through quit, while
            // OnGamePaused fires only once.
            Assert.Equal(2, toggled);
            Assert.Equal(0, CountLines("Exception"));
        }
        finally
        {
            UntitledGooseAPI.OnGamePaused -= onPaused;
            UntitledGooseAPI.OnPauseToggle -= onToggle;
        }
    }

    [Fact]
    public void RestartWipesWithTheThrobberAndLoadsTheSameSlotAgainFromAFreshWorld()
    {
        StartGame();
        // The goose and the carried prop are moved away so the assertions can show that the
        // restart rebuilt them at their starting spots.
        scene.carryProp.transform.position = scene.goose.transform.position = new Vector3(3, 0, -3);
        Play("press pause", "press down", "press confirm", "press left", "press confirm", "frames 5");
        Assert.True(Active("Throbber"));
        Play("frames 30");
        // Two load lines: one for the first start and one for the restart.
        Assert.Equal(2, CountLines("Loading game from slot 0"));
        Assert.True(InGameUI.instance.enabled && !scene.baseManager.isInMenu && !menus.gameObject.activeSelf);
        Assert.False(Active("Throbber"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(0, 0.6f, 1.2f), scene.carryProp.transform.position);
        Assert.True(scene.goose.transform.position == Vector3.zero);
    }

    [Fact]
    public void SimpleResetRestartsTheGame()
    {
        StartGame();
        // Calling Reset on a fresh SimpleReset logs a restart and keeps both the save file and the
        // in-game UI.
        scene.root.AddComponent<SimpleReset>().Reset();
        Assert.Equal(1, CountLines("Restarting game"));
        Assert.True(File.Exists(SavePath) && InGameUI.instance.enabled);
    }

    [Fact]
    public void EraseDeletesAChosenSaveOnlyAfterConfirming()
    {
        PlayAndQuitToMainMenu();
        // In the save menu, three downs and confirm open erase select.
        Play("press confirm", "press down", "press down", "press down", "press confirm");
        Assert.True(menus.eraseSelectMenu.enabled);
        Assert.StartsWith(LocalizationManager.GetLocalizedValue("SAVE_ERASESELECT"), menus.eraseSelectMenu.eraseText1.text);

        // An empty slot cannot be picked; the confirm dialog starts on back, which keeps the file.
        Play("press left", "press left", "press confirm");
        Assert.True(menus.eraseSelectMenu.enabled && !menus.eraseConfirmMenu.enabled);
        Play("press left", "press confirm", "press confirm");
        Assert.True(File.Exists(SavePath) && menus.saveMenu.enabled);

        // This time up moves the dialog to erase before confirming, so the file is deleted and the
        // cursor returns to slot 0, now shown as empty.
        Play("press confirm", "press left", "press left", "press left", "press confirm", "press up", "press confirm");
        Assert.False(File.Exists(SavePath));
        Assert.True(menus.saveMenu.enabled && !Active("EraseConfirmText"));
        Assert.True(Active("Slot0Highlight"));
        Assert.Equal(LocalizationManager.GetLocalizedValue(SaveMenu.empty), menus.saveMenu.slotTexts[0].text);
    }

    void StartCredits(params string[] choose)
    {
        StartScene();
        Play("press confirm", "press down", "press down");
        Play(choose);
        Play("frames 26");
        Assert.True(menus.creditsMenu.isActiveAndEnabled);
    }

    [Fact]
    public void CreditsEndBackAtTheMainMenuAndConfirmFastForwards()
    {
        StartCredits("press confirm");
        Play("frames 100");
        Assert.True(menus.creditsMenu.isActiveAndEnabled);
        // Holding confirm fast-forwards to the end, where the credits close and set the
        // GoToMainMenu trigger.
        Play("hold confirm", "frames 26", "release confirm", "frames 1");
        Assert.False(menus.creditsMenu.gameObject.activeSelf);
        Assert.True(menus.mainMenu.enabled);
        Assert.True(menus.UIWorldAnimator.IsTriggerSet("GoToMainMenu"));
    }

    [Fact]
    public void CreditsRewoundToTheStartLeaveBackwardsAndOpenedAgainRollForward()
    {
        StartCredits("press confirm");
        // Holding back rewinds to the start, which leaves through LeaveCreditsBackwards instead of
        // the forward exit. A new confirm rolls the credits forward again.
        Play("frames 10", "hold back", "frames 25", "release back");
        Assert.False(menus.creditsMenu.gameObject.activeSelf);
        Assert.True(menus.mainMenu.enabled);
        Assert.True(menus.UIWorldAnimator.IsTriggerSet("LeaveCreditsBackwards"));
        Play("press confirm", "frames 40");
        Assert.True(menus.creditsMenu.isActiveAndEnabled);
    }

    [Fact]
    public void ConfirmStillHeldFromTheMenuDoesNotFastForwardTheCredits()
    {
        StartCredits("hold confirm");
        Play("frames 60");
        Assert.True(menus.creditsMenu.isActiveAndEnabled);
        // A confirm still held from picking the credits keeps CreditsSpeed at 1.
        Assert.Equal(1f, menus.creditsMenu.myAnimator.GetFloat("CreditsSpeed"));
    }

    [Fact]
    public void MouseHoversAndClicksMenuButtonsStackedByTheList()
    {
        StartScene();
        Play("press confirm");
        Assert.Equal(-120f, scene.named["QuitButton"].transform.localPosition.y);
        // Hovering moves the highlight from Begin to Options, just as keyboard moves would.
        Button("Options").Hover(true);
        Assert.True(Active("OptionsHighlight") && !Active("BeginHighlight"));

        Button("Options").Click();
        Assert.True(menus.optionsMenu.enabled && !menus.mainMenu.enabled);
        scene.named["OptionsBack"].GetComponent<MouseableButton>().Click();
        Assert.True(menus.mainMenu.enabled && !menus.optionsMenu.enabled);

        // With no menu open the settings back button only warns.
        scene.named["OptionsBack"].GetComponent<MainMenuSettingsBack>().Back();
        Assert.Equal(1, CountLines("No active menu when attempting to go back"));
    }

    [Fact]
    public void SetInactiveBehaviourHidesTheAnimatorsObjectOnEnteringItsState()
    {
        var go = new GameObject("Splash", typeof(Animator));
        // Called with a default state info and layer 0. Entering the state alone is enough to
        // deactivate the animator's object.
        ScriptableObject.CreateInstance<SetInactiveBehaviour>().OnStateEnter(go.GetComponent<Animator>(), default(AnimatorStateInfo), 0);
        Assert.False(go.activeSelf);
    }
}
