using UnityEngine;

/// <summary>
/// Build-wide settings asset. The asset makes itself currentSettings when it is loaded.
/// </summary>
[CreateAssetMenu(fileName = "GameSettings", menuName = "GooseData/GameSettings", order = 1)]
public class GameSettings : ScriptableObject
{
    public static GameSettings currentSettings;

    public bool isInExhibitionMode;
    public bool allowCheats;
    public bool muteFootsteps;
    public bool muteHonks;
    public bool showFPS;
    public bool legacySoundsStartMuted;
    public GoalListArea spawnArea;
    public SceneList.SceneSet sceneSet;

    private void OnEnable()
    {
        currentSettings = this;
    }
}
