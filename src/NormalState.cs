using UnityEngine;

/// <summary>
/// Walking: applies the walking tuning and switches to running when the run input asks for it,
/// the mirror of RunState's exit rules.
/// </summary>
public class NormalState : IGooseState
{
    public Goose goose;

    public NormalState(Goose GooseScript)
    {
        goose = GooseScript;
    }
    public void Enter()
    {
        goose.mover.ApplyGooseTuningState(goose.tuningData.tuningSet.walking);
    }
    public void Exit()
    {
    }
    public void Update()
    {
        // A double press of the mouse-move button starts a run that lasts while that button stays held.
        if (goose.doubleClickToRun && goose.player.GetButtonDoublePressDown(MGR.INPUTS.Mouse_Move_Button))
        {
            goose.runState.stayOnWhileClicked = true;
            goose.SwapToState(goose.runState);
        }
        // Toggle mode enters on a fresh press; hold mode runs while the run button is held.
        else if (SettingsWardrobe.RunIsToggled ? goose.player.GetButtonDown(GooseInput.RUN) : goose.player.GetButton(GooseInput.RUN))
        {
            goose.SwapToState(goose.runState);
        }
        else
        {
            goose.gooseEngine.SetInteger("GooseState", 0);
        }
    }
}
