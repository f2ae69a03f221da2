using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game-world manager, in the world's scene: keeps the geese, the camera, goals, area tracking and
/// the play-time clock, raises the mod API's per-frame update, and loads the mods the first time a
/// world is loaded.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    static bool modsLoaded;

    public CameraManager cameraManager { get; set; }
    public Camera mainCamera { get; set; }
    public AmbienceManager ambienceManager;
    public PropSharedData propSharedData = new PropSharedData();
    public GoalManager goalManager = new GoalManager();
    public AchievementAwarder achievementAwarder = new AchievementAwarder();
    /// <summary>
    /// Made when a slot is loaded (Loading.LoadGame), so that it restores that slot's area.
    /// </summary>
    [HideInInspector]
    public AreaTracker areaTracker;

    [HideInInspector]
    public List<Goose> allGeese = new List<Goose>();
    /// <summary>
    /// Invoked by each goose when it starts; GameManager adds it to allGeese.
    /// </summary>
    public Action<Goose> onGooseStart;

    /// <summary>
    /// Seconds played on this save, restored from it at Start.
    /// </summary>
    [HideInInspector]
    public float totalPlayTime;

    public int activeGooseCount
    {
        get
        {
            int count = 0;
            foreach (Goose goose in allGeese)
            {
                if (goose != null && goose.isActiveAndEnabled)
                {
                    count++;
                }
            }
            return count;
        }
    }

    private void Awake()
    {
        instance = this;
        onGooseStart += AddGoose;
        // Last, so the rest of Awake has run if it throws (there is no Mods folder); the mods are
        // loaded before any goose starts.
        if (!modsLoaded)
        {
            modsLoaded = true;
            ModLoader.Start();
        }
    }

    private void Start()
    {
        totalPlayTime = SaveManager.instance.currentData.timePlayed;
        goalManager.Initialize();
        achievementAwarder.Initialize();
    }

    private void Update()
    {
        totalPlayTime += Time.deltaTime;
        goalManager.Update();
        if (UntitledGooseAPI.OnGameUpdateEvent != null)
        {
            UntitledGooseAPI.OnGameUpdateEvent(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Once the IK solvers have posed the bodies, in LateUpdate, each part that follows them updates.
    /// </summary>
    private void LateUpdate()
    {
        foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
        {
            if (behaviour is IPostIKUpdatable updatable && behaviour.isActiveAndEnabled)
            {
                updatable.PostIKUpdate();
            }
        }
    }

    void AddGoose(Goose goose)
    {
        if (!allGeese.Contains(goose))
        {
            allGeese.Add(goose);
        }
    }

    /// <summary>
    /// Writes the play time into the current save data (SaveManager.Save calls this before
    /// writing).
    /// </summary>
    public static void SaveTimePlayed()
    {
        if (instance != null)
        {
            SaveManager.instance.currentData.timePlayed = instance.totalPlayTime;
        }
    }

    public static int GetMinutesPlayed()
    {
        return instance == null ? 0 : Mathf.FloorToInt(instance.totalPlayTime / 60f);
    }
}
