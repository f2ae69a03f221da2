using UnityEngine;

/// <summary>
/// The place a prop belongs. At Start the referenced prop is pinned here (raising the mod API's
/// pin event), and the owning person, if any, comes to know the prop with this as its home.
/// A home disabled before Start (SavedPropHome) pins nothing.
/// </summary>
public class PropHome : Bolt
{
    public PropReference propReference = new PropReference();
    public PropGroup homeGroup;

    void Start()
    {
        propReference.Initialize();
        Prop prop = propReference.prop;
        if (prop == null)
        {
            return;
        }
        prop.PinTo(this);
        if (parentBrain != null)
        {
            parentBrain.knows.knowsManager.AdoptPropIfNeeded(prop).ChangeHome(this);
        }
    }
}
