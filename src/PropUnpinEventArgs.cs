/*
 * Event arguments carrying the PropHome, used by OnPropUnpinEvent handlers.
 */
using System;

public class PropUnpinEventArgs : EventArgs
{
    public PropHome propHome;

    public PropUnpinEventArgs(PropHome propHome)
    {
        this.propHome = propHome;
    }
}
