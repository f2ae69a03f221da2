/*
 * Goose state for running. Enter records the start time, marks a new run and swaps the mover to
 * the running tuning. Each Update decides whether to return to the normal state and sets the
 * animator's GooseState integer to 1.
 */
using System.Xml.Serialization;
using UnityEngine;

public class RunState : IGooseState
{
    public Goose goose;

    public bool stayOnWhileClicked;
    public float timeEnteredRun;

    /// <summary>
    /// Seconds since the most recent Enter.
    /// </summary>
    public float timeInRunState { get { return Time.time - timeEnteredRun; } }

    public RunState(Goose GooseScript)
    {
        goose = GooseScript;
    }
    public void Enter()
    {
        timeEnteredRun = Time.time;
        goose.newRun = true;
        // Running tuning stays applied until some other code hands the mover a different set.
        goose.mover.ApplyGooseTuningState(goose.tuningData.tuningSet.running);
    }
    public void Exit()
    {
    }
    public void Update()
    {
        // A double press of the mouse-move button latches running while that button stays held;
        // releasing it drops back to walking.
        if (goose.doubleClickToRun && goose.player.GetButtonDoublePressDown(MGR.INPUTS.Mouse_Move_Button))
            stayOnWhileClicked = true;

        if (stayOnWhileClicked)
        {
            if (goose.player.GetButtonUp(MGR.INPUTS.Mouse_Move_Button))
            {
                stayOnWhileClicked = false;
                goose.SwapToState(goose.normalState);
            }
        }
        else
        {
            // With run toggled, a fresh press of run ends running. Otherwise, releasing run ends
            // it.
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

        // The integer is set even on the frame the state swaps away.
        goose.gooseEngine.SetInteger("GooseState", 1);
    }
}
