using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A trigger area that keeps the list of geese inside it (e.g. a hiding spot).
/// </summary>
public class GooseZone : MonoBehaviour
{
    [HideInInspector]
    public List<Goose> geese = new List<Goose>();

    private TriggerTracker<Goose> triggerTracker;

    void Awake()
    {
        triggerTracker = new TriggerTracker<Goose>();
        triggerTracker.onAdd = goose => geese.Add(goose);
        triggerTracker.onRemove = goose => geese.Remove(goose);
    }

    void OnTriggerEnter(Collider col)
    {
        triggerTracker.OnTriggerEnter(col);
    }

    void OnTriggerExit(Collider col)
    {
        triggerTracker.OnTriggerExit(col);
    }
}
