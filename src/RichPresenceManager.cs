using UnityEngine;

/// <summary>
/// Stands in for the platform's rich presence service (the status friends see), which cannot be had
/// here: it keeps the current status and logs it.
/// </summary>
public static class RichPresenceManager
{
    public static string presence { get; private set; }

    public static void SetPresenceForArea(GoalListArea area)
    {
        SetPresence(area.ToString());
    }

    public static void SetPresenceToMenu()
    {
        SetPresence("main menu");
    }

    static void SetPresence(string value)
    {
        presence = value;
        Debug.Log("Rich presence: " + value);
    }
}
