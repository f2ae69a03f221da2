using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A person's reactions. A prop taken from their hands shocks them at once; one taken from their
/// bolt is remembered, to shock them when they next see it.
/// </summary>
[Serializable]
public class Decides
{
    [HideInInspector]
    public Prop lastTheftShock;
    [NonSerialized]
    public List<Prop> shockWhenNextSeen = new List<Prop>();

    private Brain brain;

    public void Initialize(Brain brain)
    {
        this.brain = brain;
    }

    public void GetTheftShocked(Prop prop)
    {
        lastTheftShock = prop;
        Debug.Log(brain.name + " is shocked: " + prop.name + " was taken from their hands");
    }

    public void GetTheftShockedWhenNextSeen(Prop prop)
    {
        if (!shockWhenNextSeen.Contains(prop))
        {
            shockWhenNextSeen.Add(prop);
        }
        Debug.Log(brain.name + " will be shocked when they next see " + prop.name);
    }
}
