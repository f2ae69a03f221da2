/*
 * Shoos each goose that enters the trigger toward shooAim, playing soundEvent first when one is
 * set. The tracker fires OnAdd only when a goose's first collider enters, so a goose with several
 * colliders is shooed once until all of its colliders have left.
 */
using UnityEngine;

public class ShooTrigger : MonoBehaviour
{
    public Transform shooAim;
    public bool hideShooParticles;
    public TriggerTracker<Goose> triggerTracker;

    [FMODUnity.EventRef]
    public string soundEvent;

    void Awake()
    {
        if (triggerTracker == null)
        {
            triggerTracker = new TriggerTracker<Goose>();
        }
        triggerTracker.onAdd += OnAdd;
    }

    void OnTriggerEnter(Collider col)
    {
        if (triggerTracker == null)
        {
            triggerTracker = new TriggerTracker<Goose>();
        }
        triggerTracker.OnTriggerEnter(col);
    }

    void OnTriggerExit(Collider col)
    {
        if (triggerTracker == null)
        {
            triggerTracker = new TriggerTracker<Goose>();
        }
        triggerTracker.OnTriggerExit(col);
    }

    void OnAdd(Goose goose)
    {
        if(!string.IsNullOrEmpty(soundEvent))
        {
            AudioManager.TriggerOneShotEvent(soundEvent, transform);
        }
        // Particles show unless hideShooParticles is set.
        goose.gooseShooer.ShooTowards(shooAim.position, !hideShooParticles);
    }
}
