/*
 * Keeps the player's current story area in the static mostRecentArea, which every instance shares.
 * The constructor restores it from the save (or the spawn area when there is no save), steps it
 * back to the latest area whose earlier goals are all saved as done, and pushes it to music and
 * presence. After that, area-entry switch events go through ChangeTo. On a real change, ChangeTo
 * notifies onAreaChange listeners, music and presence, then saves the area as an int under
 * saveKey.
 */
using UnityEngine;

public class AreaTracker
{
    const string saveKey = "lastArea";
    public static GoalListArea mostRecentArea = GoalListArea.Intro;

    public delegate void AreaChange(GoalListArea newArea);
    public AreaChange onAreaChange;

    public bool logVerbose = false;

    public AreaTracker()
    {
        SwitchEventManager.AddListener("enterAreaGarden", EnterGarden);
        SwitchEventManager.AddListener("enterAreaHighstreet", EnterHighstreet);
        SwitchEventManager.AddListener("enterAreaBackyards", EnterBackyards);
        SwitchEventManager.AddListener("enterAreaPub", EnterPub);
        SwitchEventManager.AddListener("enterAreaFinale", EnterFinale);

        //check for save, set to spawn area if no save
        //set music
        if(SaveGameData.HasEntry(saveKey))
        {
            mostRecentArea = (GoalListArea)SaveGameData.GetIntValue(saveKey);
        }
        else
        {
            mostRecentArea = GameSettings.currentSettings.spawnArea;
        }

        //fix if for some reason they have the goals for this area, but not an earlier one
        bool hammering = SaveGameData.GetBoolValue("goalHammering");
        bool garage = SaveGameData.GetBoolValue("goalGarage");
        bool prune = SaveGameData.GetBoolValue("goalPrune");
        bool bucket = SaveGameData.GetBoolValue("goalBucket");
        // The four checks run in this order so that one pass can step back several areas. Example:
        // a saved Finale with hammering done but garage not done becomes Pub, then Backyards, then
        // Shops, and stops there because hammering is done.
        if(mostRecentArea == GoalListArea.Finale && (!hammering || !garage || !prune || !bucket))
        {
           mostRecentArea = GoalListArea.Pub;
        }
        if (mostRecentArea == GoalListArea.Pub && (!hammering || !garage || !prune))
        {
           mostRecentArea = GoalListArea.Backyards;
        }
        if (mostRecentArea == GoalListArea.Backyards && (!hammering || !garage))
        {
           mostRecentArea = GoalListArea.Shops;
        }

        if (mostRecentArea == GoalListArea.Shops && !hammering)
        {
            mostRecentArea = GoalListArea.Garden;
        }

        // Passes true here and false in OnAreaChange; construction neither saves the area nor
        // invokes onAreaChange.
        MusicMachine.instance.musicDecider.OnAreaChange(mostRecentArea, true);
        RichPresenceManager.SetPresenceForArea(mostRecentArea);
    }

    //areas
    void EnterGarden()
    {
        ChangeTo(GoalListArea.Garden);
    }
    void EnterHighstreet()
    {
        ChangeTo(GoalListArea.Shops);
    }
    void EnterBackyards()
    {
        ChangeTo(GoalListArea.Backyards);
    }
    void EnterPub()
    {
        ChangeTo(GoalListArea.Pub);
    }
    void EnterFinale()
    {
        ChangeTo(GoalListArea.Finale);
    }
    void ChangeTo(GoalListArea newArea)
    {
        // Repeated entry events for the area already held do nothing, so listeners, music and the
        // save only see real changes.
        if(newArea != mostRecentArea)
        {
            mostRecentArea = newArea;
            OnAreaChange();
        }
    }
    void OnAreaChange()
    {
        if(onAreaChange != null)
        {
            onAreaChange(mostRecentArea);
        }
        MusicMachine.instance.musicDecider.OnAreaChange(mostRecentArea, false);
        RichPresenceManager.SetPresenceForArea(mostRecentArea);
        SaveGameData.SetIntValue(saveKey, (int)mostRecentArea, true);
        if(logVerbose)
        Debug.Log("changing most recent area to: " + mostRecentArea);
    }
}
