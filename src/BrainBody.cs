using System;

/// <summary>
/// A person's body parts that other scripts use: the footstepper their feet ask for the step type.
/// </summary>
[Serializable]
public class BrainBody
{
    public Footstepper footstepper = new Footstepper();
}
