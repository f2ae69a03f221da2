/*
 * Other components subscribe with onAddProp += handler. The getter creates the tracker if needed,
 * so subscribing works even before Start, and the setter writes the combined delegate back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a zone that keeps track of the props that enter and exit the trigger.
/// 
/// It is basically a convenience wrapper that exposes a Trigger Tracker.
/// </summary>
public class PropZone : MonoBehaviour
{
    TriggerTracker<Prop> triggerTracker;

    public TriggerTracker<Prop>.TriggerChange onAddProp
    {
        get
        {
            if (triggerTracker == null)
            {
                triggerTracker = new TriggerTracker<Prop>();
            }
            return triggerTracker.onAdd;
        }
        set
        {
            // Assumes the tracker exists. Compound assignment satisfies this because it runs the
            // getter first.
            triggerTracker.onAdd = value;
        }
    }
    public TriggerTracker<Prop>.TriggerChange onRemoveProp
    {
        get
        {
            if (triggerTracker == null)
            {
                triggerTracker = new TriggerTracker<Prop>();
            }
            return triggerTracker.onRemove;
        }
        set
        {
            triggerTracker.onRemove = value;
        }
    }

    /// <summary>
    /// Holds one entry per overlapping collider, so a prop with several colliders appears more than
    /// once.
    /// </summary>
    public List<Prop> props { get { return triggerTracker.components; } }

    [Header("read only")]
    public List<Prop> debugProps;

    private void Start()
    {
        if (triggerTracker == null)
        {
            triggerTracker = new TriggerTracker<Prop>();
        }
        debugProps = triggerTracker.components;
    }
    /// <summary>
    /// Relies on the tracker already existing, created either by Start or by an earlier property
    /// read.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        triggerTracker.OnTriggerEnter(col);
    }

    private void OnTriggerExit(Collider col)
    {
        triggerTracker.OnTriggerExit(col);
    }

    /// <summary>
    /// True if any tracked prop has exactly this group. Passing none matches props whose group is
    /// none.
    /// </summary>
    public bool HasPropOfGroup(PropGroup propGroup)
    {
        foreach (Prop prop in props)
        {
            if (prop.propGroup == propGroup)
            {
                return true;
            }
        }
        return false;
    }
}
