using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Water the goose floats in. The water surface is at this transform's height. While a goose is
/// in the trigger, the zone is in its GooseSwimmer.floatieZones.
/// </summary>
public class FloatieZone : MonoBehaviour
{
    private TriggerTracker<Goose> triggerTracker;

    void Awake()
    {
        triggerTracker = new TriggerTracker<Goose>();
        triggerTracker.onAdd = OnAdd;
        triggerTracker.onRemove = OnRemove;
    }

    public float GetWaterLevel(Vector3 position)
    {
        return transform.position.y;
    }

    void OnTriggerEnter(Collider col)
    {
        triggerTracker.OnTriggerEnter(col);
    }

    void OnTriggerExit(Collider col)
    {
        triggerTracker.OnTriggerExit(col);
    }

    void OnAdd(Goose goose)
    {
        if (goose.gooseSwimmer.floatieZones == null)
        {
            goose.gooseSwimmer.floatieZones = new List<FloatieZone>();
        }
        goose.gooseSwimmer.floatieZones.Add(this);
    }

    void OnRemove(Goose goose)
    {
        goose.gooseSwimmer.floatieZones.Remove(this);
    }
}
