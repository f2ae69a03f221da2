using System;
using UnityEngine;

/// <summary>
/// One to-do list goal; awarded through GoalManager, which keeps the flag in the save.
/// </summary>
[Serializable]
public class Goal
{
    public GoalInfo goalInfo = new GoalInfo();
    /// <summary>
    /// The goal's line in the to-do list.
    /// </summary>
    public string popUpString;
    public bool hidden;
    [HideInInspector]
    public bool awarded;
    /// <summary>
    /// Extra timing text for the goal's line (e.g. minutes left for a speedy goal).
    /// </summary>
    public Func<string> getGoalTimingText;

    public void AwardGoalDuringGame()
    {
        GoalManager.instance.AwardGoal(this);
    }
}
