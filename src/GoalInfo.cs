using System;

/// <summary>
/// A goal's name (also its save key) and the area list it belongs to.
/// </summary>
[Serializable]
public class GoalInfo
{
    public string goalName;
    public GoalListArea goalList;
}
