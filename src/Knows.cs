using System;
using System.Collections.Generic;

/// <summary>
/// What a person knows: the props they keep track of, and what they heard of the goose.
/// </summary>
[Serializable]
public class Knows
{
    public KnowsGoose knowsGoose = new KnowsGoose();
    public KnowsManager knowsManager = new KnowsManager();

    [NonSerialized]
    public List<KnowsProp> knownProps = new List<KnowsProp>();

    public void Initialize(Brain brain)
    {
        knowsGoose.Initialize(brain);
        knowsManager.Initialize(brain);
    }

    /// <summary>
    /// Null when the person does not know the prop.
    /// </summary>
    public KnowsProp GetKnowsProp(Prop prop)
    {
        foreach (KnowsProp knowsProp in knownProps)
        {
            if (knowsProp.prop == prop)
            {
                return knowsProp;
            }
        }
        return null;
    }
}
