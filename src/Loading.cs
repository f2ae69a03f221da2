using System;
using UnityEngine;

/// <summary>
/// Starts, ends and restarts a game. The world stays built; loading a slot puts its saved progress
/// into the game state and hands control to the player, and unloading saves and hands it back.
/// </summary>
public static class Loading
{
    /// <summary>
    /// Makes the slot current, restores its play time, area and goals, closes the main menu and starts
    /// the in-game interface.
    /// </summary>
    public static void LoadGame(int slot)
    {
        Debug.Log("Loading game from slot " + slot);
        SaveManager.SetSlot(slot);
        if (GameManager.instance != null)
        {
            GameManager.instance.totalPlayTime = SaveManager.instance.currentData.timePlayed;
            // Restores the slot's area, as the game scene's start does.
            GameManager.instance.areaTracker = new AreaTracker();
        }
        if (GoalManager.instance != null)
            GoalManager.instance.LoadFromSave();
        MainMenuBase.CloseMainMenu();
        BaseManager.gameWorldActive = true;
        if (InGameUI.instance != null)
            InGameUI.instance.enabled = true;
    }

    /// <summary>
    /// Saves the slot being played, stops the game and restores normal time, then calls onDone.
    /// </summary>
    public static void UnloadGame(Action onDone)
    {
        Debug.Log("Unloading game");
        if (BaseManager.gameWorldActive)
            SaveManager.Save("unload");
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
