using FMODUnity;
using UnityEngine;

/// <summary>
/// A place where the goose's honk sounds different (e.g. indoors). While a goose is in the trigger
/// this is its GooseHonker.honkOverrideZone, and with shouldOverride its honks play honkEvent.
/// </summary>
public class HonkOverrideZone : MonoBehaviour
{
    public bool shouldOverride = true;
    [EventRef]
    public string honkEvent;

    private TriggerTracker<Goose> triggerTracker;

    void Awake()
    {
        triggerTracker = new TriggerTracker<Goose>();
        triggerTracker.onAdd = goose => goose.gooseHonker.honkOverrideZone = this;
        triggerTracker.onRemove = OnRemove;
    }

    public void PlaySound(Goose goose)
    {
        AudioManager.TriggerOneShotEvent(honkEvent, goose.head);
    }

    void OnTriggerEnter(Collider col)
    {
        triggerTracker.OnTriggerEnter(col);
    }

    void OnTriggerExit(Collider col)
    {
        triggerTracker.OnTriggerExit(col);
    }

    void OnRemove(Goose goose)
    {
        if (goose.gooseHonker.honkOverrideZone == this)
        {
            goose.gooseHonker.honkOverrideZone = null;
        }
    }
}
