/*
 * Music data: a MusicBite is one event name with its transition time. MusicArea holds, for a game
 * area, an ordered list of tracks, each with a high-energy and a low-energy choice, plus starting
 * and ending runs. GetBite picks a choice by mood and track index.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct MusicBite
{
    [FMODUnity.EventRef]
    public string eventName;
    public float transitionTime;
    public bool canGoToSilence;

    public bool isSilent
    {
        get
        {
            // An empty or null event name is what marks a bite as silence.
            return string.IsNullOrEmpty(eventName);
        }
    }
    public static MusicBite silent
    {
        get
        {
            // eventName is left null, so isSilent is true.
            return new MusicBite() { canGoToSilence = true };
        }
    }
}

[CreateAssetMenu(fileName = "MusicArea", menuName = "GooseData/MusicArea", order = 1)]
public class MusicArea : ScriptableObject
{

    [System.Serializable]
    public class MusicChoices
    {
        public MusicBite highEnergy;
        public MusicBite lowEnergy;
    }

    public GoalListArea area;
    public List<MusicChoices> tracks;

    public MusicRun startingRun;
    public MusicRun endingRun;

    public MusicBite GetBite(MusicMood mood, int index)
    {
        if(mood == MusicMood.HighEnergy)
        {
            // tracks is indexed directly, so an index outside the list throws
            // ArgumentOutOfRangeException.
            return tracks[index].highEnergy;
        }
        else if(mood == MusicMood.LowEnergy)
        {
            return tracks[index].lowEnergy;
        }
        // Any mood other than HighEnergy or LowEnergy gets silence.
        return MusicBite.silent;
    }
}
