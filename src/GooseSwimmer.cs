/*
 * Decides whether the goose is in water by comparing its height with the highest water level among
 * the floatie zones. It then smooths a 0–1 swimmingness value into the animator. On the frame the
 * goose first dips below the surface, it plays a splash sound if the goose was falling and raises
 * the API's entered-water event. Initialize must run before Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public struct GooseSwimmer
{
    public bool alwaysSwimming;

    Goose goose;
    float swimmingnessVelocity;
    public float swimmingnessSmoothTime;
    public float swimmingness;

    public bool isSwimming;
    bool isTouchingWater;

    [HideInInspector]
    public List<FloatieZone> floatieZones;

    public void Initialize(Goose goose)
    {
        this.goose = goose;
    }
    public float GetWaterLevel(Vector3 position)
    {
        // With no zones the level is -100, so swimming then depends on alwaysSwimming.
        float highestWaterLevel = -100;

        foreach (FloatieZone floatieZone in floatieZones)
        {
            highestWaterLevel = Mathf.Max(highestWaterLevel, floatieZone.GetWaterLevel(position));
        }

        return highestWaterLevel;
    }

    public void Update()
    {
        var position = goose.transform.position;
        float waterLevel = GetWaterLevel(position);

        // Swimming needs the goose 0.2 below the surface, while touching only needs it below. With
        // water at 1.0, y 0.9 touches but does not swim.
        isSwimming = alwaysSwimming || position.y < waterLevel - 0.2f;

        bool wasTouchingWater = isTouchingWater;
        isTouchingWater = position.y < waterLevel;
        if (isTouchingWater && !wasTouchingWater && goose.mover.IsFalling())
        {
	        goose.gooseSounds.PlayFallInWaterSound();
        }

        if (isTouchingWater && !wasTouchingWater && UntitledGooseAPI.OnGooseEnteredWaterEvent != null)
        {
            UntitledGooseAPI.OnGooseEnteredWaterEvent.Invoke(this, new GooseEnteredWaterEventArgs(goose));
        }

        float s = 0;
        if (isSwimming)
            s = 1;

        // Smoothing is skipped while paused, but the held value is still sent to the animator.
        if (Time.timeScale > 0)
            swimmingness = Mathf.SmoothDamp(swimmingness, s, ref swimmingnessVelocity, swimmingnessSmoothTime);

        goose.gooseEngine.SetFloat(GooseAnimationParameters.swimmingness, swimmingness);
    }
}
