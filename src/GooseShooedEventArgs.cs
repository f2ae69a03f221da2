/*
 * Event arguments for OnGooseShooedEvent: the goose, the shooer typed as object so any source
 * fits, and a direction vector.
 */
using System;
using UnityEngine;

public class GooseShooedEventArgs : EventArgs
{
    public Goose goose;
    public object shooer;
    public Vector3 direction;

    public GooseShooedEventArgs(Goose goose, object shooer, Vector3 direction)
    {
        this.goose = goose;
        this.shooer = shooer;
        this.direction = direction;
    }
}
