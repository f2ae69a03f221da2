/*
 * Checks goal awarding, area tracking and restore from saves. Goals are triggered through
 * SwitchEventManager.TriggerEvent or by carrying the bell, and each result is read back from the
 * log, save data and the goal list UI. CountLines confirms that each award happens exactly once.
 * Save files are written with StandaloneSaveSystem before StartGame to set up the starting state.
 * Handlers added to UntitledGooseAPI events are removed in finally blocks, so a failing test
 * leaves no handler behind for the next one.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class GoalsTests : TestEngine
{
    /// <summary>Grabs the bell in front of the goose and drops it in the cabbage patch on its left.</summary>
    void CarryBellToPatch()
    {
        // The frame counts are tied to the scene layout: ten frames forward reach the bell and
        // fifty frames left reach the patch. Changing speeds or positions drops the bell somewhere
        // else.
        Play("stick 0 1", "frames 10", "stick 0 0", "frames 5", "press grab", "frames 5",
            "stick -1 0", "frames 50", "stick 0 0", "frames 5", "press grab", "frames 20");
    }

    [Fact]
    public void BellInThePatchAwardsItsGoalOnceWithTheSpeedyGoalStampsAndAchievements()
    {
        int modEvents = 0;
        EventHandler<GoalAwardEventArgs> counter = (sender, e) => modEvents++;
        UntitledGooseAPI.OnGoalAwardEvent += counter;
        try
        {
            StartGame();
            CarryBellToPatch();
            // goalCabbage is also triggered directly, yet the log below shows it awarded only
            // once.
            SwitchEventManager.TriggerEvent("goalCabbage");
        }
        finally
        {
            UntitledGooseAPI.OnGoalAwardEvent -= counter;
        }

        Assert.Equal(1, CountLines("awarding goal: goalCabbage"));
        Assert.Equal(1, CountLines("awarding goal: goalSpeedyGarden"));
        // Two mod events: one for goalCabbage and one for goalSpeedyGarden.
        Assert.Equal(2, modEvents);
        Assert.True(SaveGameData.GetBoolValue("goalCabbage") && SaveGameData.GetBoolValue("goalSpeedyGarden"));
        Assert.True(File.Exists(Path.Combine(folder, "Data", "savegame0.save")));
        foreach (var achievement in new[] { "ACH_YUMMY", "ACH_SPEEDY_GARDEN", "ACH_GARDEN" })
        {
            Assert.Equal(1, CountLines("Achievement unlocked: " + achievement));
        }
        Assert.Equal(0, CountLines("ACH_SHOPS"));

        Play("press goals");
        var list = scene.named["GoalList"].transform;
        // Stamps are the active children other than NewStar. Their y offsets of 0 and -30 show two
        // stacked stamps, one per awarded goal.
        var stamps = Enumerable.Range(0, list.childCount).Select(list.GetChild).Where(t => t.name != "NewStar" && t.gameObject.activeSelf);
        Assert.Equal(new[] { 0f, -30f }, stamps.Select(t => t.localPosition.y).OrderByDescending(y => y));
        Assert.Equal("\n\n*", scene.named["NewStar"].GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void TheSpeedyGoalsLineCarriesItsTimingText()
    {
        StartGame();
        Play("press goals");
        Assert.Contains("Do the garden in time (9 minutes)\n", scene.named["GoalList"].GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void WalkingThroughTheGateSwitchesAreaMusicAndPresenceAndTheNextStartRestoresIt()
    {
        StartGame();
        Assert.Equal(GoalListArea.Intro, AreaTracker.mostRecentArea);
        // A hundred frames forward carry the goose through the gate into the garden.
        Play("stick 0 1", "frames 100", "stick 0 0");

        Assert.Equal(GoalListArea.Garden, AreaTracker.mostRecentArea);
        Assert.Equal(GoalListArea.Garden, MusicMachine.instance.musicDecider.currentArea);
        Assert.Equal("Garden", RichPresenceManager.presence);
        Assert.Equal(1, SaveGameData.GetIntValue("lastArea"));
        Assert.Equal(1, CountLines("Rich presence: Garden"));

        // The new session loads lastArea 1 from the save, so presence is announced a second time
        // and the music starts in the garden.
        NewSession();
        StartGame();
        Assert.Equal(2, CountLines("Rich presence: Garden"));
        Assert.Equal(GoalListArea.Garden, MusicMachine.instance.musicDecider.currentArea);
    }

    [Theory]
    [InlineData(GoalListArea.Finale, "goalHammering goalGarage goalPrune", GoalListArea.Pub)]
    [InlineData(GoalListArea.Finale, "goalGarage goalPrune goalBucket", GoalListArea.Garden)]
    [InlineData(GoalListArea.Backyards, "goalHammering goalGarage", GoalListArea.Backyards)]
    public void SavedAreaStepsBackWhileAnEarlierAreasProgressGoalIsMissing(GoalListArea saved, string goals, GoalListArea expected)
    {
        // Builds a save by hand with a stored area and a set of finished goals. For a Finale save,
        // leaving out goalBucket gives Pub and leaving out goalHammering gives Garden.
        var data = new SaveGameData();
        data.entries.Add(new SaveGameEntry { key = "lastArea", value = (int)saved });
        foreach (var goal in goals.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
        {
            data.entries.Add(new SaveGameEntry { key = goal, value = 1 });
        }
        // The folder must exist before SaveToSlot writes into it.
        Directory.CreateDirectory(Application.persistentDataPath);
        new StandaloneSaveSystem().SaveToSlot(0, data);

        StartGame();
        Assert.Equal(expected, AreaTracker.mostRecentArea);
        Assert.Equal(expected.ToString(), RichPresenceManager.presence);
    }

    [Fact]
    public void AfterTheSpeedyTimeRunsOutTheSpeedyGoalAndItsAreaAchievementAreLost()
    {
        StartGame();
        var goalManager = scene.gameManager.goalManager;
        var speedy = GoalManager.GetGoalByName("goalSpeedyGarden");
        Assert.Equal("GOAL_9MINUTES", speedy.getGoalTimingText());

        // With timeLeft near zero, five frames run the timer out before goalCabbage fires.
        goalManager.speedyGoalTimer.timeLeft = 0.05f;
        Play("frames 5");
        SwitchEventManager.TriggerEvent("goalCabbage");

        Assert.Equal("GOAL_TOOLATE", speedy.getGoalTimingText());
        Assert.False(speedy.awarded);
        // ACH_YUMMY still unlocks for goalCabbage itself, but the garden achievement needs the
        // speedy goal that was lost.
        Assert.Equal(1, CountLines("ACH_YUMMY"));
        Assert.Equal(0, CountLines("ACH_GARDEN"));

        // The last goal of a one-goal area unlocks that area's achievement.
        SwitchEventManager.TriggerEvent("goalUmbrella");
        Assert.Equal(1, CountLines("Achievement unlocked: ACH_SHOPS"));
    }

    [Fact]
    public void SpeedyGoalCountsASubGoalAwardedInAnEarlierSession()
    {
        var data = new SaveGameData();
        data.entries.Add(new SaveGameEntry { key = "goalCabbage", value = 1 });
        Directory.CreateDirectory(Application.persistentDataPath);
        new StandaloneSaveSystem().SaveToSlot(0, data);

        StartGame();
        SwitchEventManager.TriggerEvent("goalCabbage");
        // A goalCabbage already in the save is not logged again, but it still counts toward the
        // speedy goal.
        Assert.Equal(0, CountLines("awarding goal: goalCabbage"));
        Assert.Equal(1, CountLines("awarding goal: goalSpeedyGarden"));
    }

    [Fact]
    public void AnotherSlotLoadedInTheSameRunCanAwardTheSameGoal()
    {
        StartGame();
        SwitchEventManager.TriggerEvent("goalCabbage");
        Loading.UnloadGame(null);
        // After unloading and loading slot 1, the awarded flags are clear, so the same goal is
        // awarded again and saved into the new slot.
        Loading.LoadGame(1);
        EngineLoop.RunFrame();
        Assert.False(GoalManager.GetGoalByName("goalCabbage").awarded);
        SwitchEventManager.TriggerEvent("goalCabbage");

        Assert.Equal(2, CountLines("awarding goal: goalCabbage"));
        Assert.True(SaveGameData.GetBoolValue("goalCabbage"));
        Assert.Equal(1, SaveManager.instance.currentSlot);
    }
}
