/*
 * Plays the goose's one-shot FMOD sounds at world positions. Update turns the goose's justRan and
 * justShooed flags into run-start and shoo sounds, other code calls the Play methods for beak,
 * water and target cues, and GetFootstepType picks the step kind from the movement flags.
 * Initialize must run before Update, the beak and water sounds or GetFootstepType, since they read
 * the goose.
 */
using System;
using UnityEngine;

/// <summary>
/// The goose's own one-shot sounds, and the footstep type its feet use.
/// </summary>
[Serializable]
public class GooseSounds
{
    Goose goose;

    [FMODUnity.EventRef]
    public string beakEvent = "event:/goose/beak";
    [FMODUnity.EventRef]
    public string fallInWaterEvent = "event:/goose/fall_in_water";
    [FMODUnity.EventRef]
    public string targetShowEvent = "event:/goose/target_show";
    [FMODUnity.EventRef]
    public string targetHideEvent = "event:/goose/target_hide";
    [FMODUnity.EventRef]
    public string runStartEvent = "event:/goose/run_start";
    [FMODUnity.EventRef]
    public string shooedEvent = "event:/goose/shooed";
    [FMODUnity.EventRef]
    public string pressHonkToStartEvent = "event:/goose/honk_start";

    public void Initialize(Goose goose)
    {
        this.goose = goose;
    }

    /// <summary>
    /// justRan and justShooed are set in the previous LateUpdate, one frame after the run or shoo
    /// began.
    /// </summary>
    public void Update()
    {
        if (goose.justRan)
        {
            FMODUnity.RuntimeManager.PlayOneShot(runStartEvent, goose.transform.position);
        }
        // Not an else, so a frame with both flags set plays both sounds.
        if (goose.justShooed)
        {
            FMODUnity.RuntimeManager.PlayOneShot(shooedEvent, goose.transform.position);
        }
    }

    public void PlayBeakSound()
    {
        // Heard at the head rather than the body.
        FMODUnity.RuntimeManager.PlayOneShot(beakEvent, goose.head.position);
    }

    public void PlayFallInWaterSound()
    {
        FMODUnity.RuntimeManager.PlayOneShot(fallInWaterEvent, goose.transform.position);
    }

    public void PlayTargetShowSound(Transform target)
    {
        // Target sounds play at the target, not at the goose.
        FMODUnity.RuntimeManager.PlayOneShot(targetShowEvent, target.position);
    }

    public void PlayTargetHideSound(Transform target)
    {
        FMODUnity.RuntimeManager.PlayOneShot(targetHideEvent, target.position);
    }

    public FootstepType GetFootstepType()
    {
        // The order sets priority: a running goose that is also sneaking or being dragged gives
        // Run, and Scuff needs neither running nor sneaking.
        if (goose.isRunning)
        {
            return FootstepType.Run;
        }
        if (goose.isSneaking)
        {
            return FootstepType.Sneak;
        }
        if (goose.dragger.active)
        {
            return FootstepType.Scuff;
        }
        // Steps with almost no speed are turning on the spot.
        if (goose.lateralVelocity < 0.1f)
        {
            return FootstepType.Turn;
        }
        return FootstepType.Walk;
    }
}
