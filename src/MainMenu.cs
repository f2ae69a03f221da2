/*
 * Top-level main menu with four commands in order: save menu, options, credits and quit, each
 * paired with its highlight element. MainMenu.instance is set in Awake. Activate registers this as
 * the current screen with MainMenuBase and enables the component. Enabling runs Initialize once
 * and subscribes to UI input. Every command first disables this component, which unsubscribes it,
 * and then hands control to the next screen.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour, IMenuScreen, IMenuMouseable {
    private static MainMenu instance_;
    public static MainMenu instance {
        get {
            return MainMenu.instance_;
        }
    }

    public Transform wholeMainMenu;

    public LittleMenu littleMenu;
    public LittleMenu mouseableLittleMenu => this.littleMenu;

    [Header("Highlight Elements")]
    public GameObject beginHighlightElement;
    public GameObject optionsHighlightElement;
    public GameObject creditsHighlightElement;
    public GameObject quitHighlightElement;

    private bool initialized;

    private void Awake() {
        MainMenu.instance_ = this;
    }

    /// <summary>
    /// Adds to the existing lists without clearing them, so it must run only once; OnEnable guards
    /// it with the initialized flag.
    /// </summary>
    public void Initialize() {
        this.littleMenu.menuCommands.Add(this.GoToSaveMenu);
        this.littleMenu.highlightElements.Add(this.beginHighlightElement);
        this.littleMenu.menuCommands.Add(this.GoToOptionsMenu);
        this.littleMenu.highlightElements.Add(this.optionsHighlightElement);
        this.littleMenu.menuCommands.Add(this.GoToCredits);
        this.littleMenu.highlightElements.Add(this.creditsHighlightElement);
        this.littleMenu.menuCommands.Add(this.GoToQuit);
        this.littleMenu.highlightElements.Add(this.quitHighlightElement);
        this.littleMenu.SetCurrentSelection(0, true);
        this.initialized = true;
    }

    public void Activate() {
        MainMenuBase.SetCurrentScreen(this);
        this.enabled = true;
    }

    public void GoToSaveMenu() {
        this.enabled = false;
        // Opens the save menu with 0, while the erase menus return to it with 3 or with a slot.
        MainMenuBase.instance.saveMenu.Activate(0);
    }

    public void GoToOptionsMenu() {
        if (MainMenuBase.instance.optionsMenu == null) {
            // Looks up the settings menu on first use, including inactive children, when none is
            // assigned.
            MainMenuBase.instance.optionsMenu = MainMenuBase.instance.GetComponentInChildren<SettingsMenu>(true);
        }
        this.enabled = false;
        MainMenuBase.instance.optionsMenu.ActivateInMainMenu(true);
    }

    public void GoToCredits() {
        this.enabled = false;
        MainMenuBase.instance.TransitionToCredits();
    }

    public void GoToQuit() {
        this.enabled = false;
        MainMenuBase.instance.quitConfirmMenu.Activate();
    }

    #region UIInputControl
    public void Left() {
    }

    public void Right() {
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

    /// <summary>
    /// Back and Esc have no effect on this screen.
    /// </summary>
    public void Back() {
    }

    public void Tertiary() {
    }

    public void Pause() {
    }

    public void Goals() {
    }

    public void Esc() {
    }

    public void OnEnable() {
        if (!this.initialized) {
            this.Initialize();
        }
        UIInputManager.Subscribe(this);
    }

    public void OnDisable() {
        UIInputManager.Unsubscribe(this);
    }
    #endregion
}
