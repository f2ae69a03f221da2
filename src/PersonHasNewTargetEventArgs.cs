/*
 * Event arguments for OnPersonHasNewTargetEvent: the person, the target position and the reaching
 * flag, stored as given.
 */
using System;
using UnityEngine;

public class PersonHasNewTargetEventArgs : EventArgs
{
    public SpecificPerson person;
    public Vector3 position;
    public bool reaching;

    public PersonHasNewTargetEventArgs(SpecificPerson person, Vector3 position, bool reaching)
    {
        this.person = person;
        this.position = position;
        this.reaching = reaching;
    }
}
