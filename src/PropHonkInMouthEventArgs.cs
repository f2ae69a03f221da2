/*
 * Event arguments carrying a Goose, used by OnPropHonkInMouthEvent handlers.
 */
using System;

public class PropHonkInMouthEventArgs : EventArgs
{
    public Goose goose;

    public PropHonkInMouthEventArgs(Goose goose)
    {
        this.goose = goose;
    }
}
