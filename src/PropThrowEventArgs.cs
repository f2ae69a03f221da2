/*
 * Event arguments for OnPropThrowEvent: a direction vector and the PropLaunchEffect involved.
 */
using System;
using UnityEngine;

public class PropThrowEventArgs : EventArgs
{
    public Vector3 direction;
    public PropLaunchEffect effect;

    public PropThrowEventArgs(Vector3 direction, PropLaunchEffect effect)
    {
        this.direction = direction;
        this.effect = effect;
    }
}
