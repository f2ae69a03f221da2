using System;

/// <summary>
/// The kind of step a person is taking, as set by their movement; their feet play it.
/// </summary>
[Serializable]
public class Footstepper
{
    public FootstepType footstepType = FootstepType.Walk;

    public FootstepType GetFootstepType()
    {
        return footstepType;
    }
}
