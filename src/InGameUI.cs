using System;
using UnityEngine;

/// <summary>
/// The in-game interface. While it is enabled and no menu is open, the pause action opens the
/// pause menu and the goals action shows or hides the to-do list.
/// </summary>
public class InGameUI : MonoBehaviour
{
    public static InGameUI instance;

    public Animator pauseMenuAnimator;
    public PauseMenu pauseMenu;
    public GoalList goalList;

    private bool pauseMenuOpen;
    const string paramPauseMenuOpen = "PauseMenuOpen";

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        if (UIInputManager.instance != null)
        {
            UIInputManager.instance.onPause += this.OnPausePressed;
            UIInputManager.instance.onGoals += this.OnGoalsPressed;
        }
    }

    private void OnDisable()
    {
        if (UIInputManager.instance != null)
        {
            UIInputManager.instance.onPause -= this.OnPausePressed;
            UIInputManager.instance.onGoals -= this.OnGoalsPressed;
        }
        goalList.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only opens: once the pause menu is open, its own screens handle the pause action.
    /// </summary>
    private void OnPausePressed()
    {
        if (!this.pauseMenuOpen && !BaseManager.instance.isInMenu)
            SetPauseMenuOpen(true);
    }

    private void OnGoalsPressed()
    {
        if (!BaseManager.instance.isInMenu)
            goalList.gameObject.SetActive(!goalList.gameObject.activeSelf);
    }

    /// <summary>
    /// Opening stops game time, switches to menu mode, blurs the camera and shows the pause menu;
    /// closing undoes it and shuts the pause menu and its dialog. The mod API hears both.
    /// </summary>
    public static void SetPauseMenuOpen(bool open)
    {
        if (instance == null || instance.pauseMenuOpen == open)
            return;
        instance.pauseMenuOpen = open;
        Time.timeScale = open ? 0f : 1f;
        BaseManager.SetIsInMenu(open);
        if (GameManager.instance != null && GameManager.instance.cameraManager != null)
            CameraManager.SetBlurred(open);
        if (instance.pauseMenuAnimator != null)
            instance.pauseMenuAnimator.SetBool(paramPauseMenuOpen, open);
        if (open)
            instance.pauseMenu.Activate();
        else
            instance.pauseMenu.Close();

        EventHandler<EventArgs> handler = open ? UntitledGooseAPI.OnGamePaused : UntitledGooseAPI.OnGameUnpaused;
        if (handler != null)
        {
            handler(instance, EventArgs.Empty);
        }
        if (UntitledGooseAPI.OnPauseToggle != null)
        {
            UntitledGooseAPI.OnPauseToggle(instance, EventArgs.Empty);
        }
    }
}
