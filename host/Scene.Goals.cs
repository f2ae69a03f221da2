using TMPro;
using UnityEngine;

/// <summary>
/// The goals: three goals in two areas, a speedy goal, a cabbage patch whose scavenger hunt (the bell
/// dropped in it) fires "goalCabbage", two area gates that fire "enterArea…" when the goose walks in,
/// in the world; and in the base scene the to-do list with its text, stamper and a "new" star.
/// </summary>
public partial class Scene
{
    partial void AddGoals()
    {
        var goalManager = gameManager.goalManager;
        goalManager.logVerbose = true;
        goalManager.goals.Add(MakeGoal("goalCabbage", GoalListArea.Garden, "Bring the bell to the cabbage patch"));
        goalManager.goals.Add(MakeGoal("goalSpeedyGarden", GoalListArea.Garden, "Do the garden in time"));
        goalManager.goals.Add(Umbrella());
        goalManager.speedyGoalName = "goalSpeedyGarden";
        goalManager.speedySubGoalNames.Add("goalCabbage");

        var patch = MakeZone("CabbagePatch", new Vector3(-2, 0.25f, 1.2f), new Vector3(1.5f, 1, 1.5f));
        patch.SetActive(false);
        patch.AddComponent<PropZone>();
        var hunt = patch.AddComponent<ScavengerHunt>();
        hunt.SingleHuntables = new[] { new ScavengerHunt.SingleHuntable { propReference = new PropReference { prop = carryProp }, subGoalInfo = new ScavengerHunt.SubGoalInfo { subGoalName = "bell" } } };
        hunt.CollectionHuntables = new ScavengerHunt.CollectionHuntable[0];
        hunt.propGroupHuntables = new ScavengerHunt.PropGroupHuntable[0];
        hunt.huntCompleteEventName = "goalCabbage";
        patch.SetActive(true);

        MakeZone("GardenGate", new Vector3(0, 1, 3), new Vector3(4, 2, 0.5f)).AddComponent<AreaGate>().eventName = "enterAreaGarden";
        MakeZone("HighStreetGate", new Vector3(0, 1, -3), new Vector3(4, 2, 0.5f)).AddComponent<AreaGate>().eventName = "enterAreaHighstreet";
    }

    partial void AddGoalList()
    {
        // The to-do list, hidden until the goals action shows it.
        var list = Make("GoalList", null, Vector3.zero);
        list.SetActive(false);
        var goalList = list.AddComponent<GoalList>();
        goalList.text = list.AddComponent<TextMeshPro>();
        goalList.stamper = list.AddComponent<GoalStamper>();
        goalList.stamper.textField = goalList.text;
        goalList.stamper.stampPrefab = new GameObject("Stamp");
        goalList.stamper.yGap = -30;
        goalList.stamper.logVerbose = true;
        var star = Make("NewStar", list, Vector3.zero).AddComponent<NewItemStar>();
        star.goal = Umbrella();
        star.goalListText = goalList.text;
        star.starText = star.gameObject.AddComponent<TextMeshPro>();
        star.starCharacter = "*";
        named["Managers"].GetComponent<InGameUI>().goalList = goalList;
    }

    static Goal Umbrella()
    {
        return MakeGoal("goalUmbrella", GoalListArea.Shops, "Open an umbrella");
    }

    static Goal MakeGoal(string name, GoalListArea area, string line)
    {
        return new Goal { goalInfo = new GoalInfo { goalName = name, goalList = area }, popUpString = line };
    }
}
