using System;
using System.Collections.Generic;

/// <summary>
/// The contents of one save slot. Only List&lt;SaveGameEntry&gt; and primitive fields are allowed,
/// because StandaloneSaveSystem's binder admits no other types. The static members work on
/// SaveManager's current data.
/// </summary>
[Serializable]
public class SaveGameData
{
    public List<SaveGameEntry> entries;
    /// <summary>
    /// Total play time in seconds, written by GameManager.SaveTimePlayed.
    /// </summary>
    public float timePlayed;

    public SaveGameData()
    {
        entries = new List<SaveGameEntry>();
    }

    static SaveGameEntry FindEntry(string key)
    {
        foreach (SaveGameEntry entry in SaveManager.instance.currentData.entries)
        {
            if (entry.key == key)
            {
                return entry;
            }
        }
        return null;
    }

    public static bool HasEntry(string key)
    {
        return FindEntry(key) != null;
    }

    /// <summary>
    /// A missing key reads as 0.
    /// </summary>
    public static int GetIntValue(string key)
    {
        SaveGameEntry entry = FindEntry(key);
        return entry == null ? 0 : entry.value;
    }

    public static bool GetBoolValue(string key)
    {
        return GetIntValue(key) != 0;
    }

    /// <summary>
    /// With save set, the slot is written to disk at once.
    /// </summary>
    public static void SetIntValue(string key, int value, bool save)
    {
        SaveGameEntry entry = FindEntry(key);
        if (entry == null)
        {
            entry = new SaveGameEntry { key = key };
            SaveManager.instance.currentData.entries.Add(entry);
        }
        entry.value = value;
        if (save)
        {
            SaveManager.Save(key);
        }
    }

    public static void SetBoolValue(string key, bool value, bool save)
    {
        SetIntValue(key, value ? 1 : 0, save);
    }
}
