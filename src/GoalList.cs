using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The to-do list. While shown, its text has one line per goal that is not hidden (with the goal's
/// timing text, when it has one), and its stamper stamps each awarded goal, again on each award.
/// </summary>
public class GoalList : MonoBehaviour
{
    public TMP_Text text;
    public GoalStamper stamper;

    void OnEnable()
    {
        Refresh(null);
        GoalManager.instance.onAward += Refresh;
    }

    void OnDisable()
    {
        GoalManager.instance.onAward -= Refresh;
    }

    void Refresh(Goal awardedGoal)
    {
        var lines = new List<string>();
        stamper.Clear();
        foreach (Goal goal in GoalManager.instance.goals)
        {
            if (goal.hidden)
            {
                continue;
            }
            string line = LocalizationManager.GetLocalizedValue(goal.popUpString);
            if (goal.getGoalTimingText != null)
            {
                line += " (" + LocalizationManager.GetLocalizedValue(goal.getGoalTimingText()) + ")";
            }
            lines.Add(line);
            if (goal.awarded)
            {
                stamper.AddGoal(goal);
            }
        }
        text.text = string.Join("\n", lines.ToArray());
        stamper.Refresh();
    }
}
