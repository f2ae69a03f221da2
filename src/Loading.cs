using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts, ends and restarts a game. Loading a slot makes it current, loads the world's scenes
/// beside the base scene and hands control to the player; unloading saves, unloads the world and
/// hands control back.
/// </summary>
public static class Loading
{
    /// <summary>
    /// Makes the slot current, loads the scenes of the current scene set that are not loaded yet
    /// (their GameManager restores the slot's play time and goals as it starts), restores the slot's
    /// area, closes the main menu and starts the in-game interface.
    /// </summary>
    public static void LoadGame(int slot)
    {
        Debug.Log("Loading game from slot " + slot);
        SaveManager.SetSlot(slot);
        foreach (string scene in SceneList.GetScenes(GameSettings.currentSettings))
        {
            if (!SceneManager.GetSceneByPath(scene).IsValid())
                SceneManager.LoadScene(scene, LoadSceneMode.Additive);
        }
        if (GameManager.instance != null)
            GameManager.instance.areaTracker = new AreaTracker();
        MainMenuBase.CloseMainMenu();
        BaseManager.gameWorldActive = true;
        if (InGameUI.instance != null)
            InGameUI.instance.enabled = true;
    }

    /// <summary>
    /// Saves the slot being played, unloads the world's scenes with their switch-event listeners,
    /// stops the game and restores normal time, then calls onDone.
    /// </summary>
    public static void UnloadGame(Action onDone)
    {
        Debug.Log("Unloading game");
        if (BaseManager.gameWorldActive)
            SaveManager.Save("unload");
        foreach (string scene in SceneList.GetScenes(GameSettings.currentSettings, false))
        {
            if (SceneManager.GetSceneByPath(scene).IsValid())
                SceneManager.UnloadSceneAsync(scene);
        }
        SwitchEventManager.RemoveAllListeners();
        BaseManager.gameWorldActive = false;
        if (InGameUI.instance != null)
            InGameUI.instance.enabled = false;
        Time.timeScale = 1f;
        if (onDone != null)
            onDone();
    }

    /// <summary>
    /// Unloads and loads the same slot again, then opens the screen from white.
    /// </summary>
    public static void Restart()
    {
        Debug.Log("Restarting game");
        UnloadGame(() =>
        {
            LoadGame(SaveManager.instance.currentSlot);
            if (TransitionController.instance != null)
                TransitionController.RequestTransition(false, null, TransitionController.TransitionType.FadeToWhite, false);
        });
    }
}
