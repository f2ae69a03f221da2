/*
 * Each frame, when settings allow cheats, polls a fixed Rewired action on the SYSTEM player. On a
 * press it runs Rapture, which flips every brain in GameCollections between active and inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Rewired;

public class CheatManager : MonoBehaviour
{
    const int cheatsAction = 34;

    IList <Player> players;
    Player systemPlayer;

    void Start() //populating our list of players
    {
        players = ReInput.players.GetPlayers(false);
        systemPlayer = ReInput.players.GetPlayer("SYSTEM");
    }

    void Update()
    {
        if(!GameSettings.currentSettings.allowCheats) return;

        if (systemPlayer.GetButtonDown(cheatsAction)) //if player do cheat action:
        {
            Rapture();
        }
    }

    //cheats are below
    public static void Rapture()
    {
        if(!GameSettings.currentSettings.allowCheats) return;
        
        // The first brain's current state sets the direction, so a mixed set of brains all end up
        // in the same state after one press.
        bool nextState = GameCollections.Instance.allBrains[0].gameObject.activeSelf;
        foreach(var brain in GameCollections.Instance.allBrains)
        {
            brain.gameObject.SetActive(!nextState);
        }
    }
}
