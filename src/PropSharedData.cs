using System;

/// <summary>
/// Settings shared by every prop, held by GameManager.
/// </summary>
[Serializable]
public class PropSharedData
{
    public SecondaryImpactLimits secondaryImpactLimits = new SecondaryImpactLimits();
}
