using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the platform's achievement service, which cannot be had here: it only remembers
/// what was unlocked this session and logs each achievement the first time it is unlocked.
/// </summary>
public class StandaloneAchievementSystem : IAchievementSystem
{
    public readonly HashSet<Achievement> unlocked = new HashSet<Achievement>();

    /// <summary>
    /// Unlocking an achievement again does nothing, as on a platform.
    /// </summary>
    public void UnlockAchievement(Achievement achievement)
    {
        if (unlocked.Add(achievement))
        {
            Debug.Log("Achievement unlocked: " + achievement);
        }
    }
}
