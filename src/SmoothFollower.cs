/*
 * Plain class, updated by its owner, that eases pos toward a target while storing the offset in
 * parent's local space, so the point moves with the parent. weightAim is a per-frame request:
 * Update resets it to -1. When no caller has set it, it becomes 1 when a target exists and 0
 * otherwise. The position smoothing time scales with the eased weight.
 */
using UnityEngine;

public class SmoothFollower
{
    public Vector3 pos = Vector3.zero;
    private Vector3 localPos = Vector3.zero;
    private Vector3 posVelocity = Vector3.zero;

    public float easeTime = 0.3f;

    public float weight;
    public float weightAim;
    float weightVelocity;

    public GameObject parent;
    public GameObject target;
    private Vector3 targetPos;
    private bool usingTargetPos;

    /// <summary>
    /// A one-shot override that takes priority over target for the next Update only; it must be
    /// called every frame to keep following a position.
    /// </summary>
    public void setTargetUsingPosition(Vector3 position)
    {
        targetPos = position;
        usingTargetPos = true;
    }

    public void Update()
    {
        Vector3 localTargetPos;
        Vector3 parentPos = Vector3.zero;
        bool valid = false;
        if (usingTargetPos)
        {
            parentPos = targetPos;
            usingTargetPos = false;
            valid = true;
        }
        else
        {
            if(target)
            {
                parentPos = target.transform.position;
                valid = true;
            }
        }

        if (valid)
        {
            // -1 means no caller set an aim this frame, so a valid target gets full weight.
            if (weightAim == -1)
            {
                weightAim = 1.0f;
                localTargetPos = parent.transform.InverseTransformPoint(parentPos);
            }
            else if (weightAim == 0.0f)
            {
                // An explicit zero aim holds the current offset even though a target exists.
                localTargetPos = localPos;
            }
            else
            {
                localTargetPos = parent.transform.InverseTransformPoint(parentPos);
            }
        }
        else
        {
            if (weightAim == -1)
            {
                weightAim = 0.0f;
            }
            localTargetPos = localPos;
        }

        // Easing is skipped on frames with no elapsed time, such as a zero time scale, but pos is
        // still recomputed from the parent.
        if (Time.deltaTime > 0.0f)
        {
            weight = Mathf.SmoothDamp(weight, weightAim, ref weightVelocity, easeTime);
            if (weight < 0.000001f) weight = 0.0f;

            // A lower weight gives a shorter smoothing time. For example, with weight 0.5 and
            // easeTime 0.3, the smoothing time is 0.15 s.
            localPos = Vector3.SmoothDamp(localPos, localTargetPos, ref posVelocity, easeTime *weight);
        }

        pos = parent.transform.TransformPoint(localPos);
        // The aim is cleared so it must be set again before the next Update to keep any value
        // other than the automatic one.
        weightAim = -1.0f;
    }
}
