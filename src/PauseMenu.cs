using UnityEngine;

/// <summary>
/// The pause menu: selection 0 resumes, 1 restarts and 2 quits, the last two through the confirm
/// dialog. Back, Esc and Pause resume.
/// </summary>
public class PauseMenu : MonoBehaviour, IMenuScreen, IMenuMouseable
{
    public LittleMenu littleMenu = new LittleMenu();
    public LittleMenu mouseableLittleMenu => this.littleMenu;

    /// <summary>
    /// Confirm dialog for restart and quit; its waitType is set for the one chosen.
    /// </summary>
    public WaitMenu waitMenu;

    [Header("Highlight Elements")]
    public GameObject resumeElement;
    public GameObject restartElement;
    public GameObject quitElement;

    private bool initialized;
    const string paramGoToPauseMenu = "GoToPauseMenu";

    public void Initialize()
    {
        this.littleMenu.menuCommands.Clear();
        this.littleMenu.menuCommands.Add(this.Resume);
        this.littleMenu.menuCommands.Add(() => this.GoToWaitMenu(WaitMenu.WaitType.Reset));
        this.littleMenu.menuCommands.Add(() => this.GoToWaitMenu(WaitMenu.WaitType.Quit));
        this.littleMenu.highlightElements.Clear();
        this.littleMenu.highlightElements.Add(this.resumeElement);
        this.littleMenu.highlightElements.Add(this.restartElement);
        this.littleMenu.highlightElements.Add(this.quitElement);
        this.initialized = true;
    }

    /// <summary>
    /// Shows the pause menu with resume selected; also the way back from the confirm dialog.
    /// </summary>
    public void Activate()
    {
        if (!this.initialized)
            this.Initialize();
        if (InGameUI.instance.pauseMenuAnimator != null)
            InGameUI.instance.pauseMenuAnimator.SetTrigger(paramGoToPauseMenu);
        this.littleMenu.SetCurrentSelection(0, true);
        this.enabled = true;
    }

    /// <summary>
    /// Shuts the pause menu and its dialog.
    /// </summary>
    public void Close()
    {
        this.enabled = false;
        if (this.waitMenu != null)
            this.waitMenu.enabled = false;
    }

    public void Resume()
    {
        InGameUI.SetPauseMenuOpen(false);
    }

    private void GoToWaitMenu(WaitMenu.WaitType waitType)
    {
        this.enabled = false;
        this.waitMenu.waitType = waitType;
        this.waitMenu.Activate();
    }

    #region UIInputControl
    public void Left() { }
    public void Right() { }
    public void Up() { this.littleMenu.Previous(); }
    public void Down() { this.littleMenu.Next(); }
    public void Accept() { this.littleMenu.Select(); }
    public void Back() { this.Resume(); }
    public void Tertiary() { }
    public void Pause() { this.Resume(); }
    public void Goals() { }
    public void Esc() { this.Resume(); }

    public void OnEnable()
    {
        UIInputManager.Subscribe(this);
    }

    public void OnDisable()
    {
        UIInputManager.Unsubscribe(this);
    }
    #endregion
}
