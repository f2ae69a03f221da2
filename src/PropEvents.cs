using System;

/// <summary>
/// Hooks on a prop: onDrop fires when a holder drops it, and a honk in the beak raises the mod
/// API's honk-in-mouth event.
/// </summary>
[Serializable]
public class PropEvents
{
    public delegate void DropEvent(Prop prop, Holder holder);

    public DropEvent onDrop;

    private Prop prop;

    public void Initialize(Prop prop)
    {
        this.prop = prop;
    }

    public void HonkInMouth(Goose goose)
    {
        if (UntitledGooseAPI.OnPropHonkInMouthEvent != null)
        {
            UntitledGooseAPI.OnPropHonkInMouthEvent(prop, new PropHonkInMouthEventArgs(goose));
        }
    }
}
