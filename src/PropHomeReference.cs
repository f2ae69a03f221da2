using System;

/// <summary>
/// A prop home set directly, or by the name it is registered under in GameCollections; Initialize
/// resolves the name, which then wins.
/// </summary>
[Serializable]
public class PropHomeReference
{
    [ManagedReferenceName]
    public string propHomeName;
    public PropHome propHome;

    public void Initialize()
    {
        if (!string.IsNullOrEmpty(propHomeName))
        {
            propHome = GameCollections.GetRegisteredObject<PropHome>(propHomeName);
        }
    }
}
