/*
 * Checks saving and loading through the save menu and through the SaveManager and SaveGameData
 * calls, using slot files in each test's own Data folder. Goal progress, last area and play time
 * are saved in one session and read back after NewSession models a restart. A file holding a
 * foreign serialized type is expected to be refused. Entries are checked to be one per key and
 * written only when asked.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;
using Xunit;

public class SaveTests : TestEngine
{
    /// <summary>
    /// For slot 1 this gives folder/Data/savegame1.save, under the persistentDataPath that
    /// TestEngine sets.
    /// </summary>
    string SlotFile(int slot) => Path.Combine(folder, "Data", "savegame" + slot + ".save");

    /// <summary>From the splash screen into the save menu, down to the slot, and in.</summary>
    void PickSlot(int slot)
    {
        Play("press confirm", "press confirm");
        // Each press moves one row down, so slot 0 needs none.
        for (int i = 0; i < slot; i++) Play("press down");
        Play("press confirm", "frames 2");
    }

    [Fact]
    public void SlotOneKeepsItsGoalAreaAndPlayTimeForTheNextStart()
    {
        StartScene();
        PickSlot(1);
        scene.gameManager.totalPlayTime = 125;
        // Walking forward for 100 frames records the garden as the most recent area.
        Play("stick 0 1", "frames 100", "stick 0 0");
        SwitchEventManager.TriggerEvent("goalUmbrella");
        Assert.True(File.Exists(SlotFile(1)));
        Assert.False(File.Exists(SlotFile(0)));
        // The 125 s of play are logged as 2 whole minutes.
        Assert.Equal(1, CountLines("saved due to goalUmbrella Total play time (minutes): 2"));

        // Statics are reset here, so the goal, area and time can only come back from the file.
        NewSession();
        StartScene();
        PickSlot(1);
        Assert.Equal(1, CountLines("sucessfully loaded savegame data from"));
        Assert.True(GoalManager.GetGoalByName("goalUmbrella").awarded);
        Assert.Equal(GoalListArea.Garden, AreaTracker.mostRecentArea);
        // 125 s plus the 100 walked frames of 20 ms gives about 127 s.
        Assert.InRange(scene.gameManager.totalPlayTime, 127, 128);
        Assert.StartsWith("00:02:07:", scene.named["GameTimer"].GetComponent<TMP_Text>().text);
        Assert.True(SaveManager.DoesFileExist(1));
        Assert.InRange(SaveManager.GetDateTime(1), DateTime.Now.AddMinutes(-1), DateTime.Now);

        SaveManager.DeleteSaveFile(1);
        Assert.False(SaveManager.DoesFileExist(1));
        SaveManager.SetSlot(1);
        // After the delete, choosing the slot starts with no entries.
        Assert.Empty(SaveManager.instance.currentData.entries);
    }

    [Serializable]
    public class Intruder
    {
        public string command = "format c:";
    }

    [Fact]
    public void ASaveFileHoldingATypeOutsideTheBindersListIsRefusedAndTheSaveMenuStays()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        // The file is written as a BinaryFormatter stream of Intruder before the scene starts.
        using (var file = File.Create(SlotFile(0)))
        {
            new BinaryFormatter().Serialize(file, new Intruder());
        }

        StartScene();
        PickSlot(0);
        Assert.Equal(1, CountLines("Error: bad save file type SaveTests+Intruder"));
        Assert.Equal(1, CountLines("InvalidCastException"));
        Assert.Equal(0, CountLines("sucessfully loaded"));
        // The failed load leaves the in-game UI off, and back returns to the main menu.
        Assert.False(InGameUI.instance.enabled);
        Play("press back");
        Assert.True(scene.mainMenuBase.mainMenu.enabled);
    }

    [Fact]
    public void EntriesAreKeptOnePerKeyAndWrittenOnlyWhenAsked()
    {
        StartGame();
        Assert.False(SaveGameData.HasEntry("lastArea"));
        // A missing key reads as 0.
        Assert.Equal(0, SaveGameData.GetIntValue("lastArea"));

        SaveGameData.SetIntValue("lastArea", 3, false);
        // The same key is overwritten with a bool, so one entry remains and true reads back as 1.
        SaveGameData.SetBoolValue("lastArea", true, false);
        Assert.Single(SaveManager.instance.currentData.entries);
        Assert.True(SaveGameData.GetBoolValue("lastArea"));
        Assert.Equal(1, SaveGameData.GetIntValue("lastArea"));
        // Passing false does not write the file; passing true at 293 does.
        Assert.False(File.Exists(SlotFile(0)));

        SaveGameData.SetIntValue("lastArea", 0, true);
        Assert.True(File.Exists(SlotFile(0)));
        Assert.False(SaveGameData.GetBoolValue("lastArea"));
    }

    [Fact]
    public void PlayTimeStandsStillWhilePausedAndCountsInWholeMinutes()
    {
        StartGame();
        scene.gameManager.totalPlayTime = 119.5f;
        // The paused 50 frames must not carry 119.5 s past 120 s; the 50 frames after resuming do.
        Play("press pause", "frames 50");
        Assert.Equal(1, GameManager.GetMinutesPlayed());
        Play("press back", "frames 50");
        Assert.Equal(2, GameManager.GetMinutesPlayed());

        GameManager.SaveTimePlayed();
        Assert.Equal(scene.gameManager.totalPlayTime, SaveManager.instance.currentData.timePlayed);
    }
}
