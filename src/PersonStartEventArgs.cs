/*
 * Event arguments carrying the SpecificPerson, used by OnPersonStartEvent handlers.
 */
using System;

public class PersonStartEventArgs : EventArgs
{
    public SpecificPerson person;

    public PersonStartEventArgs(SpecificPerson person)
    {
        this.person = person;
    }
}
