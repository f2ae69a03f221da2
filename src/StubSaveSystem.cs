/*
 * No-op ISaveSystem: writes are discarded, loads return a fresh SaveGameData or an empty string,
 * existence checks are always false and GetDateTime returns the default DateTime.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class StubSaveSystem : ISaveSystem
{
    public string PersistentDataPath
    {
        get {
            return "";
        }
    }

    public void SaveToSlot(int slot, SaveGameData saveGameData)
    {
    }

    public void SaveFile(string path, string data)
    {
    }

    public SaveGameData LoadSlot(int slot)
    {
        return new SaveGameData();
    }

    public string LoadFile(string path)
    {
        return "";
    }

    public bool DoesFileExist(int slot)
    {
        return false;
    }

    public bool DoesFileExist(string path)
    {
        return false;
    }

    public DateTime GetDateTime(int slot)
    {
        return new DateTime();
    }

    public void DeleteSaveFile(int slot)
    {
        return;
    }

    public void Cleanup()
    {
    }
}
