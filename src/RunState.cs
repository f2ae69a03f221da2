using System.Xml.Serialization;
using UnityEngine;

public class RunState : IGooseState
{
    public Goose goose;

    public bool stayOnWhileClicked;
    public float timeEnteredRun;

    public float timeInRunState { get { return Time.time - timeEnteredRun; } }

    public RunState(Goose GooseScript)
    {
        goose = GooseScript;
    }
    public void Enter()
    {
        timeEnteredRun = Time.time;
        goose.newRun = true;
        goose.mover.ApplyGooseTuningState(goose.tuningData.tuningSet.running);
    }
    public void Exit()
    {
    }
    public void Update()
    {
        // A double press of action 35 latches running while that button stays held; releasing it
        // drops back to walking.
        if (goose.doubleClickToRun && goose.player.GetButtonDoublePressDown(35))
            stayOnWhileClicked = true;

        if (stayOnWhileClicked)
        {
            if (goose.player.GetButtonUp(35))
            {
                stayOnWhileClicked = false;
                goose.SwapToState(goose.normalState);
            }
        }
        else
        {
            // Toggle mode exits on a fresh press; hold mode exits as soon as the run button is
            // released.
            if (SettingsWardrobe.RunIsToggled)
            {
                if (goose.player.GetButtonDown(GooseInput.RUN))
                {
                    goose.SwapToState(goose.normalState);
                }
            }
            else
            {
                if (!goose.player.GetButton(GooseInput.RUN))
                {
                    goose.SwapToState(goose.normalState);
                }
            }   
        }

        // Set every frame so the animator keeps showing the run state while this state is active.
        goose.gooseEngine.SetInteger("GooseState", 1);
    }
}
