using System;

/// <summary>
/// One saved value; bools are kept as 0 or 1.
/// </summary>
[Serializable]
public class SaveGameEntry
{
    public string key;
    public int value;
}
