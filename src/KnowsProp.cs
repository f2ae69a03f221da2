/// <summary>
/// A person's knowledge of one prop: where it belongs and what they decided about tidying it.
/// </summary>
public class KnowsProp
{
    public Brain brain;
    public Prop prop;
    public PropHome home;
    public TidyDecisions tidyDecisions = new TidyDecisions();

    public KnowsProp(Brain brain, Prop prop)
    {
        this.brain = brain;
        this.prop = prop;
    }

    /// <summary>
    /// True when the prop is gone, or is neither pinned to its home nor in this person's hands.
    /// With no home, a prop lying free counts as available.
    /// </summary>
    public bool unavailable
    {
        get
        {
            if (prop == null)
            {
                return true;
            }
            bool inMyHands = prop.heldBy != null && prop.heldBy == brain.holder;
            return prop.isPinnedTo != home && !inMyHands;
        }
    }

    public void ChangeHome(PropHome newHome)
    {
        home = newHome;
    }
}
