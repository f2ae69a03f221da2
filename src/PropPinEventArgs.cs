/*
 * Event arguments carrying the PropHome, used by OnPropPinEvent handlers.
 */
using System;

public class PropPinEventArgs : EventArgs
{
    public PropHome propHome;

    public PropPinEventArgs(PropHome propHome)
    {
        this.propHome = propHome;
    }
}
