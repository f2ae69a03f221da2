/*
 * Event arguments wrapping a Unity Collision, used by OnPropImpactEvent handlers.
 */
using System;
using UnityEngine;

public class PropImpactEventArgs : EventArgs
{
    public Collision collision;

    public PropImpactEventArgs(Collision collision)
    {
        this.collision = collision;
    }
}
