/// <summary>
/// The game's areas in play order; the int value is saved (AreaTracker's "lastArea"), so the order
/// must not change.
/// </summary>
public enum GoalListArea
{
    Intro,
    Garden,
    Shops,
    Backyards,
    Pub,
    Finale
}
