/*
 * Decides whether a brain can hear this object. It must be active and enabled, and the brain's
 * head must be within distance. When honk blockers apply, no collider on the HonkBlocking layer
 * may lie between them.
 */
using System.Xml.Serialization;
using UnityEngine;

public class HearAtDistance : MonoBehaviour
{
    public int honkBlockingLayer;
    public bool isAffectedByHonkBlockers;
    public float distance;

    void Awake()
    {
        honkBlockingLayer = LayerMask.NameToLayer("HonkBlocking");
    }
    void Start()
    {
        
    }
    public bool CanBeHeardBy(Brain brain)
    {
        return isActiveAndEnabled && IsInHearingRange(brain);
    }
    public bool IsInHearingRange(Brain brain)
    {
        var pos = transform.position;
        var headPos = brain.head.position;

        var headToPos = headPos - pos;

        // Comparing squared lengths avoids a square root, and a head exactly at distance counts as
        // out of range.
        if (!(headToPos.sqrMagnitude < distance * distance))
            return false;

        if (isAffectedByHonkBlockers)
        {
            int mask = 1 << honkBlockingLayer;

            // Casts from the head back toward this object over their full separation, ignoring
            // triggers. Any hit blocks the sound.
            return !Physics.Raycast(headPos, -headToPos, headToPos.magnitude, mask, QueryTriggerInteraction.Ignore);
        }

        return true;
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(0.9f, 0.6f, 0.2f);
        Gizmos.DrawWireSphere(transform.position, distance);
    }
}
