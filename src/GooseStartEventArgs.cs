/*
 * Event arguments carrying the Goose, used by OnGooseStartEvent handlers.
 */
using System;

public class GooseStartEventArgs : EventArgs
{
    public Goose goose;

    public GooseStartEventArgs(Goose goose)
    {
        this.goose = goose;
    }
}
