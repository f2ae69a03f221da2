using System;
using UnityEngine;

/// <summary>
/// Fires the sneak trigger and a sound when the neck goes down, and a sound when it comes back up.
/// </summary>
[Serializable]
public class GooseNeckEvents
{
    Goose goose;
    bool wasDown;

    [FMODUnity.EventRef]
    public string neckDownEvent = "event:/goose/neck_down";
    [FMODUnity.EventRef]
    public string neckUpEvent = "event:/goose/neck_up";

    public void Initialize(Goose goose)
    {
        this.goose = goose;
    }

    public void Update()
    {
        // Same threshold as Goose.isSneaking, so the events line up with the sneaking state.
        bool isDown = goose.gooseNeck.headBobAmount > 0.5f;
        if (isDown && !wasDown)
        {
            goose.gooseEngine.SetTrigger(GooseAnimationParameters.sneakTrigger);
            FMODUnity.RuntimeManager.PlayOneShot(neckDownEvent, goose.head.position);
        }
        else if (!isDown && wasDown)
        {
            FMODUnity.RuntimeManager.PlayOneShot(neckUpEvent, goose.head.position);
        }
        wasDown = isDown;
    }
}
