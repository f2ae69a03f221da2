using UnityEngine;

/// <summary>
/// A condition on another switch: met while otherSwitch is in requiredState.
/// </summary>
public class SwitchConditionOtherSwitch : MonoBehaviour
{
    public PeckSwitch otherSwitch;
    public int requiredState = 1;

    /// <summary>
    /// The switch user is not needed (callers pass null).
    /// </summary>
    public bool IsConditionMet(SwitchUser switchUser)
    {
        return otherSwitch != null && otherSwitch.state == requiredState;
    }
}
