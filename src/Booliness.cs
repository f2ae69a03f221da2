/*
 * Eases dampedValue toward 1 when boolValue is set and toward 0 otherwise, with SmoothDamp on each
 * Update call.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

#region Booliness

[Serializable]
public struct Booliness
{
    public bool boolValue;
    public float dampedValue;
    public float smoothTime;

    float velocity;

    public void Update()
    {
        // While paused, dampedValue and velocity stay as they are.
        if (Time.timeScale == 0)
            return;

        float goal;

        if (boolValue)
            goal = 1;
        else
            goal = 0;

        dampedValue = Mathf.SmoothDamp(dampedValue, goal, ref velocity, smoothTime);
    }
}

#endregion
