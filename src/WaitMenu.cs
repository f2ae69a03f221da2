/*
 * Confirmation screen in the pause menu that either quits to the main menu or restarts, depending
 * on waitType. Command 0 performs the action and command 1 returns to the pause menu; command 1 is
 * preselected each time the component is enabled. Quit closes the pause menu, switches to ending
 * music and requests a circle-wipe transition. That transition's callback unloads the game and
 * then reopens the main menu with a fade. Restart follows the same path but calls Loading.Restart.
 */
using FMODUnity;
using UnityEngine;

public class WaitMenu : MonoBehaviour, IMenuScreen, IMenuMouseable {
    public enum WaitType
    {
      Quit,
      Reset
    }

    public WaitType waitType;

    [SerializeField, EventRef]
    private string exitMenuSound; // hopefully this object doesn't live through multiple scenes or else the version of this will not be kept!

    public LittleMenu littleMenu;
    public LittleMenu mouseableLittleMenu => this.littleMenu;

    public GameObject[] elements;

    /// <summary>
    /// Commands pair by index with the elements array, so elements should hold the confirm
    /// highlight first and the back highlight second.
    /// </summary>
    private void Awake() {
        this.littleMenu.menuCommands.Add(this.PerformAction);
        this.littleMenu.menuCommands.Add(this.GoToPauseMenu);
        this.littleMenu.highlightElements.AddRange(this.elements);
        this.littleMenu.OnSelectionChange();
    }

    private void OnEnable() {
        littleMenu.SetCurrentSelection(1, true);
        UIInputManager.Subscribe(this);
    }

    const string paramGoToWaitMenu = "GoToWaitMenu";

    public void Activate() {
        this.enabled = true;
        InGameUI.instance.pauseMenuAnimator.SetTrigger(paramGoToWaitMenu);
    }

    public void GoToPauseMenu() {
        AudioManager.TriggerOneShotEvent(this.exitMenuSound);
        this.enabled = false;
        InGameUI.instance.pauseMenu.Activate();
    }

    public void PerformAction() {
        if (this.waitType == WaitType.Quit) {
            this.Quit();
            return;
        }
        Restart();
    }

    public void Quit() {
        InGameUI.SetPauseMenuOpen(false);
        InGameUI.instance.enabled = false;
        MusicMachine.instance.musicDecider.PlayEndingRun();
        TransitionController.RequestTransition(true, this.QuitGame, TransitionController.TransitionType.CircleWipe, false);
    }

    public void QuitGame() {
        Loading.UnloadGame(this.AfterUnloading);
    }

    public void AfterUnloading() {
        // OpenMainMenu marks the splash screen as played, so returning from a game goes straight
        // to the main menu.
        MainMenuBase.OpenMainMenu();
        TransitionController.RequestTransition(false, null, TransitionController.TransitionType.FadeToWhite, false);
    }

    public static void Restart() {
        InGameUI.SetPauseMenuOpen(false);
        InGameUI.instance.enabled = false;
        MusicMachine.instance.musicDecider.PlayEndingRun();
        TransitionController.RequestTransition(true, ResetGame, TransitionController.TransitionType.CircleWipe, true);
    }

    public static void ResetGame() {
        Loading.Restart();
    }

    #region UIInputControl
    public void Left() {
        this.littleMenu.Previous();
    }

    public void Right() {
        this.littleMenu.Next();
    }

    public void Up() {
    }

    public void Down() {
    }

    public void Accept() {
        this.littleMenu.Select();
    }

    public void Back() {
        this.GoToPauseMenu();
    }

    public void Tertiary() {
    }

    /// <summary>
    /// Pause closes the whole pause menu instead of returning to it.
    /// </summary>
    public void Pause() {
        this.enabled = false;
        InGameUI.SetPauseMenuOpen(false);
    }

    public void Goals() {
    }

    public void Esc() {
        this.GoToPauseMenu();
    }

    public void OnDisable() {
        UIInputManager.Unsubscribe(this);
    }
    #endregion
}
