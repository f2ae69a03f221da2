/*
 * Event arguments carrying the Goose as a settable property, for OnGooseHonkedEvent.
 */
using System;

public class GooseHonkedEventArgs : EventArgs
{
    public Goose goose { get; set; }

    public GooseHonkedEventArgs(Goose goose)
    {
        this.goose = goose;
    }
}
