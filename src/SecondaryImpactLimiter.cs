/*
 * Rate limiter for secondary impacts: it allows at most numberOfInstances impacts within any
 * coolDownTime window. It keeps the Time.time of the last allowed impacts in fixed slots and
 * reuses the oldest one. Initialize must be called before IsAllowed, which otherwise reads a null
 * array or null limits.
 */
using UnityEngine;

[System.Serializable]
public class SecondaryImpactLimits
{
    public int numberOfInstances;
    public float coolDownTime;
    public bool logVerbose;
}

[System.Serializable]
public struct SecondaryImpactLimiter
{
    public bool logVerbose;
    float[] times;
    SecondaryImpactLimits limits;

    public void Initialize()
    {
        limits = GameManager.instance.propSharedData.secondaryImpactLimits;
        // At least one slot is kept, even when numberOfInstances is zero or negative.
        times = new float[Mathf.Max(limits.numberOfInstances, 1)];
    }

    public bool IsAllowed()
    {
        int instanceCount = Mathf.Max(limits.numberOfInstances, 1);
        // If the shared limit changes at runtime, the slots are resized and the stored times are
        // lost.
        if (times.Length != instanceCount)
        {
            times = new float[instanceCount];
        }
        int changeIndex = 0;
        float changeValue = times[0];
        for (int i = 0; i < times.Length; i++)
        {
            if (times[i] < changeValue)
            {
                changeIndex = i;
                changeValue = times[i];
            }
        }
        // For example, with 3 slots and a 1 s cooldown, times of 0.2, 0.5 and 0.9 reject an impact
        // at 1.1 and allow one at 1.3, which overwrites 0.2. Slots start at 0, so nothing is
        // allowed until Time.time exceeds coolDownTime.
        if (changeValue + limits.coolDownTime < Time.time)
        {
            times[changeIndex] = Time.time;
            if (logVerbose || limits.logVerbose) Debug.Log("secondary impact limiter: allowing impact");
            return true;
        }
        else
        {
            if (logVerbose || limits.logVerbose) Debug.Log("secondary impact limiter: ignoring impact");
            return false;
        }
    }
}
