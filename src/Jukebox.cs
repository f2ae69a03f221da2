/*
 * Wraps the goose's animator for posing: GoosePoser calls Play on entering a pose spot and Stop on
 * leaving, and both set the posing flag.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays pose animations on the goose's animator.
/// </summary>
[Serializable]
public class Jukebox
{
    Animator animator;
    public int layer;
    public string posingParamName = "IsPosing";

    public void Initialize(Animator animator)
    {
        this.animator = animator;
    }

    public void Play(AnimationClip clip)
    {
        animator.SetBool(posingParamName, true);
        if (clip != null)
        {
            // Plays the animator state named after the clip on this layer, from its start. A null
            // clip still turns the posing flag on.
            animator.Play(clip.name, layer, 0f);
        }
    }

    public void Stop()
    {
        animator.SetBool(posingParamName, false);
    }
}
