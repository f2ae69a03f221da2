using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the scene's goals and awards them. Awarded flags are kept in the save under each goal's
/// name. Initialize makes this the instance, listens for each goal's switch event, sets up the
/// speedy goal and restores the flags.
/// </summary>
[Serializable]
public class GoalManager
{
    public static GoalManager instance;
    /// <summary>
    /// Set when an award is waiting to be stamped on the to-do list; cleared when the speedy goal's
    /// time is up.
    /// </summary>
    public static bool readyForStamps;

    public List<Goal> goals = new List<Goal>();

    /// <summary>
    /// Awarded when every goal in speedySubGoalNames is awarded before speedyGoalTimer runs out.
    /// </summary>
    [Header("Speedy goal")]
    public string speedyGoalName;
    public List<string> speedySubGoalNames = new List<string>();
    public GoalTimer speedyGoalTimer = new GoalTimer();
    [HideInInspector]
    public SpeedyGoal speedyGoal;

    public Action<Goal> onAward;
    public Action<Goal> onReaward;

    HashSet<Goal> awardedThisSession = new HashSet<Goal>();

    public bool logVerbose;

    public void Initialize()
    {
        instance = this;
        foreach (Goal goal in goals)
        {
            // A goal's condition (a scavenger hunt's huntCompleteEventName, say) fires the switch
            // event named after the goal.
            string goalName = goal.goalInfo.goalName;
            SwitchEventManager.AddListener(goalName, () => GetGoalByName(goalName).AwardGoalDuringGame());
        }
        if (!string.IsNullOrEmpty(speedyGoalName) && GetGoalByName(speedyGoalName) != null)
        {
            var subGoals = new List<KeyValuePair<string, string>>();
            foreach (string subGoalName in speedySubGoalNames)
            {
                subGoals.Add(new KeyValuePair<string, string>(subGoalName, subGoalName));
            }
            speedyGoal = new SpeedyGoal(speedyGoalName, subGoals.ToArray());
        }
        LoadFromSave();
    }

    /// <summary>
    /// Restores the awarded flags from the current save and begins a new session: each goal may be
    /// awarded once more, and the speedy goal's time starts.
    /// </summary>
    public void LoadFromSave()
    {
        awardedThisSession.Clear();
        foreach (Goal goal in goals)
        {
            goal.awarded = SaveGameData.GetBoolValue(goal.goalInfo.goalName);
        }
        if (speedyGoal != null)
        {
            speedyGoalTimer.Start();
        }
    }

    public void Update()
    {
        speedyGoalTimer.Update();
    }

    public static Goal GetGoalByName(string goalName)
    {
        foreach (Goal goal in instance.goals)
        {
            if (goal.goalInfo.goalName == goalName)
            {
                return goal;
            }
        }
        return null;
    }

    /// <summary>
    /// Only the first award of a goal in a session counts. A goal not awarded before gets the flag,
    /// saved, and onAward and the mod API are told; a goal already awarded in the save is
    /// reported to onReaward (so a speedy goal can count it again).
    /// </summary>
    public void AwardGoal(Goal goal)
    {
        if (!awardedThisSession.Add(goal))
        {
            return;
        }
        if (goal.awarded)
        {
            if (onReaward != null)
            {
                onReaward(goal);
            }
            return;
        }
        if (logVerbose)
        {
            Debug.Log("awarding goal: " + goal.goalInfo.goalName);
        }
        goal.awarded = true;
        readyForStamps = true;
        SaveGameData.SetBoolValue(goal.goalInfo.goalName, true, true);
        if (onAward != null)
        {
            onAward(goal);
        }
        if (UntitledGooseAPI.OnGoalAwardEvent != null)
        {
            UntitledGooseAPI.OnGoalAwardEvent(this, new GoalAwardEventArgs(goal));
        }
    }

    public int NumberUnawardedInArea(GoalListArea area)
    {
        int count = 0;
        foreach (Goal goal in goals)
        {
            if (goal.goalInfo.goalList == area && !goal.awarded)
            {
                count++;
            }
        }
        return count;
    }
}
