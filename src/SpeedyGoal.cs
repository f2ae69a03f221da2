/*
 * Wraps a named goal that is awarded only when every listed sub-goal has been awarded before the
 * speedy-goal timer runs out. The constructor looks up the goals, hooks the goal's timing text and
 * subscribes to GoalManager award events and the times-up switch event. Each pair gives a goal
 * name and a sub-goal name that builds its award and unaward event names.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpeedyGoal
{
	public Goal goal;
	public bool timesUp;

	public List<SpeedySubGoal> subGoals;

	public static string goalTooLate = "GOAL_TOOLATE";
	public static string goalMinutesLeft = "GOAL_<number>MINUTES";
	public static string numberTag = "<number>";
	public static string timesUpEventName = "speedyGoalTimesUp";

	public SpeedyGoal(string goalName, KeyValuePair<string, string>[] subGoals)
	{
		goal = GoalManager.GetGoalByName(goalName);
		goal.getGoalTimingText += GetSpeedyGoalTimingText;

		this.subGoals = new List<SpeedySubGoal>();
		foreach (var subGoalPair in subGoals)
		{
			this.subGoals.Add(new SpeedySubGoal(subGoalPair));
		}
		GoalManager.instance.onAward += OnAnyGoalAwarded;
		GoalManager.instance.onReaward += OnAnyGoalAwarded;
		SwitchEventManager.AddListener(timesUpEventName, OnTimeUp);
	}

	public void OnAnyGoalAwarded(Goal justAwardedGoal) {
		if (timesUp)
		{
			return;
		}
		// Only sub-goals other than the one just awarded are checked, so the award completing the
		// set awards the main goal; with no sub-goals, any award does.
		bool anyUnawarded = false;
		foreach (SpeedySubGoal subGoal in subGoals)
		{
			if (subGoal.goal == justAwardedGoal)
			{
				subGoal.SetAwarded();
			} else if (!subGoal.isAwarded)
			{
				anyUnawarded = true;
			}
		}
		if (!anyUnawarded)
		{
			goal.AwardGoalDuringGame();
		}
	}

	public string GetSpeedyGoalTimingText()
	{
		// Whole minutes left, rounded down: 150 seconds gives 2 and the text GOAL_2MINUTES.
		int minutes = (int)Mathf.Floor(GoalManager.instance.speedyGoalTimer.timeLeft / 60f);
		
		if (timesUp)
		{
			return goalTooLate;
		}
		return goalMinutesLeft.Replace(numberTag, minutes.ToString());
	}

	public void OnTimeUp()
	{
		// Without the main goal, every sub-goal is reset and fires its unaward event; timesUp then
		// stops later awards from counting.
		if (!goal.awarded)
		{
			// no gold star if out of time.
			foreach (SpeedySubGoal subGoal in subGoals)
			{
				subGoal.SetUnawarded();
			}
			
		}
		GoalManager.readyForStamps = false;
		timesUp = true;
	}

	public class SpeedySubGoal {
		public Goal goal;
		public string subGoalName;
		public string awardEventName;
		public string unawardEventName;
		public bool isAwarded;


		public SpeedySubGoal(KeyValuePair<string, string> goalNameAndSubGoalName)
		{
			goal = GoalManager.GetGoalByName(goalNameAndSubGoalName.Key);
			subGoalName = goalNameAndSubGoalName.Value;
			awardEventName = "awardSubGoal-" + subGoalName;
			unawardEventName = "unawardSubGoal-" + subGoalName;
		}

		public void SetAwarded()
		{
			isAwarded = true;
			SwitchEventManager.TriggerEvent(awardEventName);
		}

		public void SetUnawarded()
		{
			isAwarded = false;
			SwitchEventManager.TriggerEvent(unawardEventName);
		}
	}
}
