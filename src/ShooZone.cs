/*
 * Adds itself to the shooZones list of each goose that enters the trigger. It removes itself when
 * the goose leaves or when the zone is disabled. Start resolves the owner folk to brains and
 * initializes the brandish prop and job references.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShooZone : MonoBehaviour
{
    public List<Folk> owners;
    [HideInInspector]
    public List<Brain> brains;
    public Transform[] shooTowards;
    public PropReference brandishProp;
    public JobReference cowerJob;
    public JobReference brandishFume;

    TriggerTracker<Goose> triggerTracker;

    /// <summary>
    /// hasGoose follows the latest add or remove callback, not a count of geese.
    /// </summary>
    [Header("read only")]
    public bool hasGoose;

    /// <summary>
    /// Counts goose colliders inside, one per collider, so a single goose can count more than once.
    /// </summary>
    public int colliderCount;
    
    public GooseZone hidingSpot;

    public bool IsOwner(Folk folk)
    {
        return owners.Contains(folk);
    }

    void Awake()
    {
        triggerTracker = new TriggerTracker<Goose>();
    }

    void Start()
    {
        brains = new List<Brain>();
        foreach (Folk folk in owners)
        {
            brains.Add(GameCollections.GetFolk(folk));
        }
        // Assigned with =, which replaces any callbacks already on the tracker.
        triggerTracker.onAdd = OnAdd;
        triggerTracker.onRemove = OnRemove;

        brandishProp.Initialize();
        cowerJob.Initialize();
        brandishFume.Initialize();
    }

    void OnTriggerEnter(Collider col)
    {
        triggerTracker.OnTriggerEnter(col);
        colliderCount = triggerTracker.components.Count;
    }

    void OnTriggerExit(Collider col)
    {
        triggerTracker.OnTriggerExit(col);
        colliderCount = triggerTracker.components.Count;
    }

    void OnAdd(Goose goose)
    {
        hasGoose = true;
        goose.shooZones.Add(this);
    }

    void OnRemove(Goose goose)
    {
        hasGoose = false;
        goose.shooZones.Remove(this);
    }

    void OnDisable()
    {
        // Destroyed geese test false and are skipped.
        foreach (Goose goose in triggerTracker.components)
        {
            if (goose)
            {
                goose.shooZones.Remove(this);
            }
        }
        // Clear fires no onRemove, so the geese and hasGoose are updated here by hand.
        triggerTracker.Clear();
        hasGoose = false;
    }

    /// <summary>
    /// False when no hiding spot is set; otherwise, whether the goose is among the hiding spot's
    /// geese.
    /// </summary>
    public bool GooseIsHiding(Goose goose)
    {
        if(hidingSpot == null)
        {
            return false;
        }

        return hidingSpot.geese.Contains(goose);
    }
}
