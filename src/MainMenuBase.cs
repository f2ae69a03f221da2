/*
 * Coordinates the main menu screens, holding references to each screen, the shared UI world
 * animator and the menu music event. Enabling it sets menu music and presence, then shows the
 * splash screen the first time and the main menu after that. It also switches to short UI shadows
 * and starts the menu music; disabling restores the saved shadow settings and ends the music.
 * SetCurrentScreen fires the animator trigger for a screen change, and the credits callbacks
 * registered in Awake return to the main menu.
 */
using FMODUnity;
using UnityEngine;

public class MainMenuBase : MonoBehaviour {
    private static MainMenuBase _instance;
    public static MainMenuBase instance {
        get {
            // Resolves the instance lazily: first the cached value, then BaseManager's reference,
            // then a scene search.
            if (MainMenuBase._instance == null) {
                MainMenuBase._instance = BaseManager.instance.mainMenuBase;
            }

            if (MainMenuBase._instance == null) {
                MainMenuBase._instance = FindObjectOfType<MainMenuBase>();
            }
            return MainMenuBase._instance;
        }
    }

    public IMenuScreen currentScreen;

    const string paramGoToMainMenu = "GoToMainMenu";
    const string paramGoToCreditsMenu = "GoToCredits";
    const string paramGoToSaveMenu = "GoToSaveMenu";
    const string paramGoToOptions = "GoToOptionsMenu";
    const string paramLeaveCreditsBackwards = "LeaveCreditsBackwards";
    public Animator UIWorldAnimator;

    [Header("Menu Screens")]
    public MainMenu mainMenu;
    public SaveMenu saveMenu;
    public EraseSelectMenu eraseSelectMenu;
    public EraseConfirmMenu eraseConfirmMenu;

    public SettingsMenu optionsMenu;

    public QuitConfirmMenu quitConfirmMenu;

    public CreditsMenu creditsMenu;

    public SplashScreenMenu splashScreenMenu;

    public static void SetCurrentScreen(IMenuScreen screen) {
        // Fires a trigger only when the screen actually changes. The save and options menus get
        // their own triggers, and every other screen gets GoToMainMenu.
        if (screen != instance.currentScreen) {
            instance.currentScreen = screen;
            string newTrigger = paramGoToMainMenu;
            if (screen == instance.saveMenu) {
                newTrigger = paramGoToSaveMenu;
            } else if (screen == instance.optionsMenu) {
                newTrigger = paramGoToOptions;
            }
            instance.UIWorldAnimator.SetTrigger(newTrigger);
        }
    }

    float originalShadowNear;
    float originalShadowDistance;

    void SetToUIShadows() {
        // Saves the current values so SetToOriginalShadows can restore them; this must run before
        // any restore.
        originalShadowNear = QualitySettings.shadowNearPlaneOffset;
        originalShadowDistance = QualitySettings.shadowDistance;
        QualitySettings.shadowNearPlaneOffset = 0;
        QualitySettings.shadowDistance = 10; // long shadow distances then the house drop down shadow becomes kinda pitchforky
    }

    void SetToOriginalShadows() {
        QualitySettings.shadowNearPlaneOffset = originalShadowNear;
        QualitySettings.shadowDistance = originalShadowDistance;
    }

    void OnEnable() {
        MusicMachine.instance.musicDecider.SetToMainMenu();
        RichPresenceManager.SetPresenceToMenu();
        PS4LightBar.SetColorAll(LightBarColor.LightBarWhite);
        // Setting currentScreen to mainMenu first means the Activate call below sees no change and
        // fires no GoToMainMenu trigger.
        instance.currentScreen = instance.mainMenu;
        if (splashScreenHasPlayed) {
            instance.mainMenu.Activate();
        } else {
            instance.splashScreenMenu.Activate();
            splashScreenHasPlayed = true;
        }

        SetToUIShadows();

        BaseManager.SetIsInMenu(true);

        if (!string.IsNullOrEmpty(menuMusicEvent))
        {
            eventInstance = AudioManager.BeginEvent(menuMusicEvent, instance.transform, true);
        }
    }

    void OnDisable() {
        SetToOriginalShadows();
        AudioManager.EndEvent(eventInstance);
    }

    [Header("music")]
    [EventRef]
    public string menuMusicEvent;
    FMOD.Studio.EventInstance eventInstance;

    public void TransitionToCredits() {
        instance.UIWorldAnimator.ResetTrigger(paramGoToMainMenu);
        instance.UIWorldAnimator.SetTrigger(paramGoToCreditsMenu);
    }

    public void BeginCreditsScroll() {
        creditsMenu.gameObject.SetActive(true);
    }

    public void CreditsIsOver() {
        instance.UIWorldAnimator.SetTrigger(paramGoToMainMenu); // ignore this in "back " input
        mainMenu.Activate();
    }

    public void SplashScreenIsOver() {
        this.splashScreenMenu.enabled = false;
        mainMenu.Activate();
    }

    public void LeaveCreditsBackwards()
    {
        instance.UIWorldAnimator.SetTrigger(paramLeaveCreditsBackwards);
        mainMenu.Activate();
    }

    public void SplashScreenPointOfNoReturn() {
        this.splashScreenMenu.enabled = false;
    }

    void Awake() {
        MainMenuBase._instance = this;
        // creditsMenu must be assigned before Awake runs; its two end callbacks route back to the
        // main menu.
        creditsMenu.onCreditsOver += CreditsIsOver;
        creditsMenu.onCreditsOverBackwards += LeaveCreditsBackwards;
    }

    public static void CloseMainMenu() {
        // Deactivating runs OnDisable, which restores the shadow settings and ends the menu music.
        instance.gameObject.SetActive(false);
        BaseManager.SetIsInMenu(false);

        MusicMachine.instance.musicDecider.SetToGameMusic();
    }

    public static void OpenMainMenu() {
        // The flag is set before activation because OnEnable reads it to skip the splash screen.
        instance.splashScreenHasPlayed = true;
        instance.gameObject.SetActive(true);
        BaseManager.SetIsInMenu(true);
    }

    public void EnableMainMenuComponent() {
        this.mainMenu.enabled = true;
    }

    [HideInInspector]
    public bool splashScreenHasPlayed;
}
