using System;
using UnityEngine;

/// <summary>
/// Adds props to what a person knows.
/// </summary>
[Serializable]
public class KnowsManager
{
    private Brain brain;

    public void Initialize(Brain brain)
    {
        this.brain = brain;
    }

    /// <summary>
    /// Returns the person's knowledge of the prop, starting it (with no home) if they had none.
    /// </summary>
    public KnowsProp AdoptPropIfNeeded(Prop prop)
    {
        KnowsProp knowsProp = brain.knows.GetKnowsProp(prop);
        if (knowsProp == null)
        {
            knowsProp = new KnowsProp(brain, prop);
            brain.knows.knownProps.Add(knowsProp);
            Debug.Log(brain.name + " now knows " + prop.name);
        }
        return knowsProp;
    }
}
