/*
 * Asset of shared settings, created from the GooseData/XraySharedData menu, for showing an x-ray
 * icon prop: a display mode, the icon prefab, blocking layers, separate goose-distance thresholds
 * for turning on and off, and speed-based hiding. It holds data only.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "XraySharedData", menuName = "GooseData/XraySharedData", order = 1)]
public class PropXraySharedData : ScriptableObject
{
    public enum XrayMode
    {
        NeverShow,
        AlwaysShow,
        TestWithRaycast
    }

    public XrayMode xrayMode;
    public GameObject iconPrefab;
    public LayerMask blockingLayers;
    public float minDistanceFromGooseToTurnOn;
    public float minDistanceFromGooseToTurnOff;

    public bool hideWhenAtSpeed;
    public float showWhenBelowThisSpeed;
    public float timeBeforeChangingDueToSpeed;
}
