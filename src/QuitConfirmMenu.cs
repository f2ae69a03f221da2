/*
 * Drives a two-option dialog through LittleMenu. Initialize fills its commands and highlights
 * once. Activate selects the back option and enables the component, whose OnEnable subscribes it
 * to UI input. BackOut disables it, which unsubscribes it, and then activates the main menu.
 */
using UnityEngine;

/// <summary>
/// Confirm dialog for quitting the game. Selection 0 quits and selection 1 returns to the main
/// menu.
/// </summary>
public class QuitConfirmMenu : MonoBehaviour, IMenuScreen, IMenuMouseable {
    public LittleMenu littleMenu = new LittleMenu();
    public LittleMenu mouseableLittleMenu => this.littleMenu;

    [Header("Highlight Elements")]
    public GameObject confirmElement;
    public GameObject backElement;

    private bool initialized;

    /// <summary>
    /// Commands and highlights are added in matching order, so index 0 pairs Quit with
    /// confirmElement and index 1 pairs BackOut with backElement; clearing first keeps a repeated
    /// call from doubling the lists.
    /// </summary>
    public void Initialize() {
        this.littleMenu.menuCommands.Clear();
        this.littleMenu.menuCommands.Add(this.Quit);
        this.littleMenu.menuCommands.Add(this.BackOut);
        this.littleMenu.highlightElements.Clear();
        this.littleMenu.highlightElements.Add(this.confirmElement);
        this.littleMenu.highlightElements.Add(this.backElement);
        this.initialized = true;
    }

    /// <summary>
    /// Selection starts on back, so a quick accept does not quit.
    /// </summary>
    public void Activate() {
        if (!this.initialized) {
            this.Initialize();
        }
        this.littleMenu.SetCurrentSelection(1, true);
        this.enabled = true;
    }

    public void Quit() {
        Application.Quit();
    }

    public void BackOut() {
        // Disabling first unsubscribes this screen from UI input before the main menu takes over.
        this.enabled = false;
        MainMenuBase.instance.mainMenu.Activate();
    }

    #region UIInputControl
    public void Left() {
        this.littleMenu.Previous();
    }

    public void Right() {
        this.littleMenu.Next();
    }

    public void Up() {
        this.littleMenu.Previous();
    }

    public void Down() {
        this.littleMenu.Next();
    }

    public void Accept() {
        this.littleMenu.Select();
    }

    public void Back() {
        this.BackOut();
    }

    /// <summary>
    /// Tertiary, Pause and Goals have no action on this screen.
    /// </summary>
    public void Tertiary() {
    }

    public void Pause() {
    }

    public void Goals() {
    }

    public void Esc() {
        this.BackOut();
    }

    public void OnEnable() {
        UIInputManager.Subscribe(this);
    }

    public void OnDisable() {
        UIInputManager.Unsubscribe(this);
    }
    #endregion
}
