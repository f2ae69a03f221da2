/*
 * Unlocks achievements as goals are awarded. Initialize builds two lookup tables and subscribes
 * OnAward to GoalManager's onAward event, so it must run before any award is handled. For each
 * awarded goal, OnAward checks the goal's area and unlocks that area's achievement once
 * GoalManager reports no unawarded goals left there. It then looks up the goal's name for a
 * per-goal achievement, so one award can unlock two achievements.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AchievementAwarder
{
	[Header("debug")]
	public bool logVerbose;

	/// <summary>
	/// Keyed by exact goal name; a goal whose name is not listed earns nothing through this table.
	/// </summary>
	Dictionary<string, Achievement> simpleMappings;
	/// <summary>
	/// Keyed by the goal's area; areas not listed here never earn an area achievement.
	/// </summary>
	Dictionary<GoalListArea, Achievement> areaMappings;

	public void Initialize()
	{
		areaMappings = new Dictionary<GoalListArea, Achievement>();
		areaMappings.Add(GoalListArea.Garden, Achievement.ACH_GARDEN);
		areaMappings.Add(GoalListArea.Shops, Achievement.ACH_SHOPS);
		areaMappings.Add(GoalListArea.Backyards, Achievement.ACH_BACKYARD);
		areaMappings.Add(GoalListArea.Pub, Achievement.ACH_PUB);

		simpleMappings = new Dictionary<string, Achievement>();
		simpleMappings.Add("goalFinale", Achievement.ACH_THANK_YOU);
		simpleMappings.Add("goalLockout", Achievement.ACH_NASTY);
		simpleMappings.Add("goalCabbage", Achievement.ACH_YUMMY);
		simpleMappings.Add("goalPuddle", Achievement.ACH_GHASTLY);
		simpleMappings.Add("goalScales", Achievement.ACH_NOISY);
		simpleMappings.Add("goalUmbrella", Achievement.ACH_UNLUCKY);
		simpleMappings.Add("goalBuyBack2", Achievement.ACH_DEVIOUS);
		simpleMappings.Add("goalFlowers", Achievement.ACH_BEAUTIFUL);
		simpleMappings.Add("goalWimpGarage", Achievement.ACH_DREADFUL);
		simpleMappings.Add("goalCatch", Achievement.ACH_CAREFUL);
		simpleMappings.Add("goalThrownGoose", Achievement.ACH_INTREPID);
		simpleMappings.Add("goalBust2", Achievement.ACH_PRETTY);
		simpleMappings.Add("goalFootball", Achievement.ACH_NIMBLE);
		simpleMappings.Add("goalBoatBridge", Achievement.ACH_LOVELY);
		simpleMappings.Add("goalPerformRibbon", Achievement.ACH_ELEGANT);
		simpleMappings.Add("goalOldManHat", Achievement.ACH_CHEEKY);
		simpleMappings.Add("goalSpeedyGarden", Achievement.ACH_SPEEDY_GARDEN);
		simpleMappings.Add("goalSpeedyShops", Achievement.ACH_SPEEDY_SHOPS);
		simpleMappings.Add("goalSpeedyBackyards", Achievement.ACH_SPEEDY_BACKYARDS);
		simpleMappings.Add("goalSpeedyPub", Achievement.ACH_SPEEDY_PUB);

		simpleMappings.Add("goal100", Achievement.ACH_SECRET_PRIZE);

		// Subscribing last means both tables are filled before any award can reach OnAward.
		GoalManager.instance.onAward += OnAward;
	}

	void OnAward(Goal goal)
	{
		var goalKey = goal.goalInfo.goalName;

		if (logVerbose)
		{
			Debug.Log("achievement awarder is processing goal: " + goalKey);
		}

		// first try area mapping
		Achievement achievement;
		var area = goal.goalInfo.goalList;
		if (areaMappings.TryGetValue(area, out achievement))
		{
			// This check runs on every award in the area, so the unlock fires once the remaining
			// count is zero, for example after the garden's final goal.
			if (GoalManager.instance.NumberUnawardedInArea(area) == 0)
			{
				// technically should only happen on last one
				if(logVerbose)
				{
					Debug.Log("awarder is awarding via area mapping " + achievement);
				}
				AchievementManager.achievementSystem.UnlockAchievement(achievement);
			}
		}

		// then try simple mapping
		if (simpleMappings.TryGetValue(goalKey, out achievement))
		{
			if (logVerbose)
			{
				Debug.Log("awarder is awarding via simple mapping " + achievement);
			}
			AchievementManager.achievementSystem.UnlockAchievement(achievement);
		}
	}
}
