/*
 * Holds movement parameters (top speed, turn rates at rest and at top speed, acceleration up and
 * down) and blends two sets field by field.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public struct GooseTuning
{
    public float maxSpeed;
    public float turnSpeedAtStationary;
    public float turnSpeedAtMaxSpeed;

    public float accelerationUp;
    public float accelerationDown;

    public static GooseTuning Lerp(GooseTuning tuningA, GooseTuning tuningB, float t)
    {
        // Mathf.Lerp clamps t to 0–1. Blending maxSpeed 4 and 8 at t 0.25 gives 5.
        return new GooseTuning()
        {
            maxSpeed = Mathf.Lerp(tuningA.maxSpeed, tuningB.maxSpeed, t),

            turnSpeedAtStationary = Mathf.Lerp(tuningA.turnSpeedAtStationary, tuningB.turnSpeedAtStationary, t),
            turnSpeedAtMaxSpeed = Mathf.Lerp(tuningA.turnSpeedAtMaxSpeed, tuningB.turnSpeedAtMaxSpeed, t),

            accelerationUp = Mathf.Lerp(tuningA.accelerationUp, tuningB.accelerationUp, t),
            accelerationDown = Mathf.Lerp(tuningA.accelerationDown, tuningB.accelerationDown, t)
        };
    }
}
