/*
 * Event arguments carrying the Holder, used by OnPropDropEvent handlers.
 */
using System;

public class PropDropEventArgs : EventArgs
{
    public Holder holder;

    public PropDropEventArgs(Holder holder)
    {
        this.holder = holder;
    }
}
