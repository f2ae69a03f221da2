/*
 * Static front for saving and loading: every static member reaches the one SaveManager through
 * BaseManager.instance.saveManager and forwards to its ISaveSystem backend. Awake must run before
 * any static call, because it registers the manager on BaseManager and creates the backend, which
 * is always a StandaloneSaveSystem. The in-memory SaveGameData in currentData is filled by SetSlot
 * and written back by Save to currentSlot. OnDestroy lets the backend release whatever it holds.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public interface ISaveSystem
{
    string PersistentDataPath { get; }

    void SaveToSlot(int slot, SaveGameData saveGameData);
    void SaveFile(string path, string data);
    SaveGameData LoadSlot(int slot);
    string LoadFile(string path);
    bool DoesFileExist(int slot);
    bool DoesFileExist(string path);
    DateTime GetDateTime(int slot);
    void DeleteSaveFile(int slot);
    void Cleanup();
}


public class SaveManager : MonoBehaviour 
{
    /// <summary>
    /// Goes through instance, so it needs Awake to have registered this manager and created
    /// saveSystem.
    /// </summary>
    public static string PersistentDataPath { get { return instance.saveSystem.PersistentDataPath; } }


    /// <summary>
    /// Keeps no static field of its own; it reads the reference that Awake stores on BaseManager.
    /// </summary>
    public static SaveManager instance { get { return BaseManager.instance.saveManager; } }

    /// <summary>
    /// In-memory save that Save writes out; SetSlot and ClearCurrentFileFromEditor replace it
    /// whole.
    /// </summary>
    [HideInInspector]
    public SaveGameData currentData;

    public int currentSlot;
    private ISaveSystem saveSystem;


    /// <summary>
    /// Does not save the previous slot first, so unsaved changes in currentData are dropped; with
    /// StandaloneSaveSystem a missing slot file yields a fresh SaveGameData.
    /// </summary>
    public static void SetSlot(int slot)
    {
        instance.currentSlot = slot;
        instance.currentData = instance.saveSystem.LoadSlot(slot);
    }

    /// <summary>
    /// Deletes only the file; currentData and currentSlot stay, so a later Save to the same slot
    /// writes the in-memory data back.
    /// </summary>
    public static void ClearSlot(int slot)
    {
        DeleteSaveFile(slot);
    }

    public static void SaveFile(string path, string data)
    {
        instance.saveSystem.SaveFile(path, data);
    }

    public static string LoadFile(string path)
    {
        return instance.saveSystem.LoadFile(path);
    }

    public static bool DoesFileExist(int slot)
    {
        return instance.saveSystem.DoesFileExist(slot);
    }

    public static bool DoesFileExist(string path)
    {
        return instance.saveSystem.DoesFileExist(path);
    }

    public static DateTime GetDateTime(int slot)
    {
        return instance.saveSystem.GetDateTime(slot);
    }

    public static void DeleteSaveFile(int slot)
    {
        instance.saveSystem.DeleteSaveFile(slot);
    }

    public void Awake()
    {
        BaseManager.instance.saveManager = this;
        currentData = new SaveGameData();
        saveSystem = CreateSaveSystem();
    }

    /// <summary>
    /// Resets the in-memory data and at once overwrites the current slot's file with it.
    /// </summary>
    public void ClearCurrentFileFromEditor()
    {
        currentData = new SaveGameData();
        Save("cleared save");
    }

    /// <summary>
    /// changedKey only labels the log line; the write always goes to currentSlot.
    /// </summary>
    public static void Save(string changedKey)
    {
        GameManager.SaveTimePlayed();
        instance.saveSystem.SaveToSlot(instance.currentSlot, instance.currentData);
        Debug.Log("saved due to " + changedKey+" Total play time (minutes): "+GameManager.GetMinutesPlayed());
    }
    private static ISaveSystem CreateSaveSystem()
    {
        return new StandaloneSaveSystem();
    }

    private void OnDestroy()
    {
        saveSystem.Cleanup();
    }
}
