/*
 * Event arguments carrying the Goose, used by OnGooseEnteredWaterEvent handlers.
 */
using System;

public class GooseEnteredWaterEventArgs : EventArgs
{
    public Goose goose;

    public GooseEnteredWaterEventArgs(Goose goose)
    {
        this.goose = goose;
    }
}
