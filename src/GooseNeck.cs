using System;
using UnityEngine;

/// <summary>
/// Bending the neck (sneaking): the bend action is held or toggled, as the bend setting says, and
/// headBobAmount eases toward 1 while bent and toward 0 otherwise.
/// </summary>
[Serializable]
public class GooseNeck
{
    public enum ToggleMode
    {
        AlwaysToggle,
        AlwaysHold
    }

    Goose goose;

    [HideInInspector]
    public float headBobAmount;
    float headBobVelocity;
    [HideInInspector]
    public bool neckIsToggledOn;

    [Header("Tunings")]
    public float smoothTime = 0.1f;
    public string headBobParamName = "HeadBob";

    public void Initialize(Goose goose)
    {
        this.goose = goose;
    }

    public void Update()
    {
        bool bent;
        // In toggle mode each press flips the latch; in hold mode the latch is cleared so it
        // cannot stick on after the setting changes.
        if (SettingsWardrobe.BendNeckIsToggled == ToggleMode.AlwaysToggle)
        {
            if (goose.player.GetButtonDown(MGR.INPUTS.ACTION_BEND))
            {
                neckIsToggledOn = !neckIsToggledOn;
            }
            bent = neckIsToggledOn;
        }
        else
        {
            neckIsToggledOn = false;
            bent = goose.player.GetButton(MGR.INPUTS.ACTION_BEND);
        }

        // Skipped while paused, where SmoothDamp would divide by a zero delta time.
        if (Time.deltaTime > 0)
        {
            headBobAmount = Mathf.SmoothDamp(headBobAmount, bent ? 1 : 0, ref headBobVelocity, smoothTime);
        }
        goose.gooseEngine.SetFloat(headBobParamName, headBobAmount);
    }
}
