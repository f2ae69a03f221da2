using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Water the goose floats in. The water surface is at this transform's height. While a goose is
/// in the trigger, the zone is in its GooseSwimmer.floatieZones, and the water holds it afloat
/// floatDepth below the surface, settling there over about floatTime seconds.
/// </summary>
public class FloatieZone : MonoBehaviour
{
    public float floatDepth = 0.3f;
    public float floatTime = 0.1f;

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

    void FixedUpdate()
    {
        foreach (Goose goose in triggerTracker.components)
        {
            Vector3 velocity = goose.rb.velocity;
            velocity.y = (GetWaterLevel(goose.transform.position) - floatDepth - goose.transform.position.y) / floatTime;
            goose.rb.velocity = velocity;
        }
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
