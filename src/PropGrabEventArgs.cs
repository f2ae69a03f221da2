/*
 * Event arguments carrying the Holder, used by OnPropGrabEvent handlers.
 */
using System;

public class PropGrabEventArgs : EventArgs
{
    public Holder holder;

    public PropGrabEventArgs(Holder holder)
    {
        this.holder = holder;
    }
}
