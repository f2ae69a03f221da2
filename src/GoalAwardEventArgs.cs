/*
 * Event arguments carrying one Goal, used by OnGoalAwardEvent handlers.
 */
using System;

public class GoalAwardEventArgs : EventArgs
{
    public Goal goal;

    public GoalAwardEventArgs(Goal goal)
    {
        this.goal = goal;
    }
}
