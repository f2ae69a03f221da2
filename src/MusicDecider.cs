using FMOD.Studio;
using FMODUnity;

/// <summary>
/// Chooses what music plays. In game one event plays throughout and its area parameter follows the
/// player's area (the int value of GoalListArea); the menu has its own music (MainMenuBase), so game
/// music stops there.
/// </summary>
[System.Serializable]
public class MusicDecider
{
    [EventRef]
    public string gameMusicEvent = "event:/music/main";
    public string areaParameter = "area";
    /// <summary>
    /// Played once when leaving the game; empty for none.
    /// </summary>
    [EventRef]
    public string endingRunEvent;

    public GoalListArea currentArea;

    EventInstance gameMusic;

    /// <summary>
    /// The startup call gives the area restored from the save before game music begins; later calls
    /// move the playing music to the new area.
    /// </summary>
    public void OnAreaChange(GoalListArea area, bool isStartup)
    {
        currentArea = area;
        gameMusic.setParameterValue(areaParameter, (int)area);
    }

    public void SetToMainMenu()
    {
        StopGameMusic();
    }

    /// <summary>
    /// Starts the game music for the current area, unless it is already playing.
    /// </summary>
    public void SetToGameMusic()
    {
        if (gameMusic.isValid() || string.IsNullOrEmpty(gameMusicEvent))
        {
            return;
        }
        gameMusic = RuntimeManager.CreateInstance(gameMusicEvent);
        gameMusic.setParameterValue(areaParameter, (int)currentArea);
        gameMusic.start();
    }

    /// <summary>
    /// Ends the game music with its closing run, when leaving the game.
    /// </summary>
    public void PlayEndingRun()
    {
        StopGameMusic();
        if (!string.IsNullOrEmpty(endingRunEvent))
        {
            RuntimeManager.PlayOneShot(endingRunEvent);
        }
    }

    public void StopGameMusic()
    {
        if (gameMusic.isValid())
        {
            gameMusic.stop(STOP_MODE.ALLOWFADEOUT);
            gameMusic.release();
        }
    }
}
