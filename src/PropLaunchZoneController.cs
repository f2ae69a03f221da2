/*
 * Every frame, sets the door animator's bool to whether another switch's condition holds and the
 * zone still has launchable props. A switch state change turns launching back on.
 */
using UnityEngine;

public class PropLaunchZoneController : MonoBehaviour, ISwitchEffect
{

    public PropLaunchZone propLaunchZone;
    public Animator doorAnimator;
    public string shouldThrowParameter;
    public SwitchConditionOtherSwitch readyForThrowCondition;

    public bool logVerbose = false;

    /// <summary>
    /// Any state and any user re-enable launching.
    /// </summary>
    public void SetState(int state, SwitchUser switchUser)
    {
        propLaunchZone.allowedToLaunch = true;
    }

    public void Update()
    {
        bool hasProps = propLaunchZone.hasProps;
        bool should = readyForThrowCondition.IsConditionMet(null) && propLaunchZone.hasProps;

        if (logVerbose)
        {
            Debug.Log(this + "should throw?" + should.ToString());
        }

        doorAnimator.SetBool(shouldThrowParameter, should);
    }
}
