using System;

/// <summary>
/// A prop set directly, or by the name it is registered under in GameCollections; Initialize
/// resolves the name, which then wins.
/// </summary>
[Serializable]
public class PropReference
{
    [ManagedReferenceName]
    public string propName;
    public Prop prop;

    public void Initialize()
    {
        if (!string.IsNullOrEmpty(propName))
        {
            prop = GameCollections.GetRegisteredObject<Prop>(propName);
        }
    }
}
