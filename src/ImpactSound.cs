using System;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;

/// <summary>
/// Plays impactEvent where an object hits something at minImpactSpeed or faster, and raises the
/// mod API's impact event when the object is a prop. A collider already touching does not sound
/// again until it has left.
/// </summary>
[Serializable]
public class ImpactSound
{
    [EventRef]
    public string impactEvent;
    public float minImpactSpeed = 1f;

    [NonSerialized]
    private List<Collider> touching = new List<Collider>();

    public void OnCollisionEnter(Collision col, Transform transform)
    {
        if (touching.Contains(col.collider))
        {
            return;
        }
        touching.Add(col.collider);
        if (col.relativeVelocity.magnitude < minImpactSpeed)
        {
            return;
        }
        if (!string.IsNullOrEmpty(impactEvent))
        {
            RuntimeManager.PlayOneShot(impactEvent, transform.position);
        }
        Prop prop = transform.GetComponentInParent<Prop>();
        if (prop != null && UntitledGooseAPI.OnPropImpactEvent != null)
        {
            UntitledGooseAPI.OnPropImpactEvent(prop, new PropImpactEventArgs(col));
        }
    }

    public void OnCollisionExit(Collision col, Transform transform)
    {
        touching.Remove(col.collider);
    }
}
