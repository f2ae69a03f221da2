using System;
using UnityEngine;

/// <summary>
/// Pulls the goose into PoseState when it walks onto a pose spot; PoseState leaves through
/// Deactivate.
/// </summary>
[Serializable]
public class GoosePoser
{
    Goose goose;
    Jukebox jukebox;

    [HideInInspector]
    public bool poserActive;
    [HideInInspector]
    public bool blockBeak;
    [HideInInspector]
    public GoosePose currentPose;

    /// <summary>
    /// The pose just left; it cannot pull the goose back in until the goose has left its radius.
    /// </summary>
    GoosePose leftPose;

    public void Initialize(Goose goose, Jukebox jukebox)
    {
        this.goose = goose;
        this.jukebox = jukebox;
    }

    public void Update()
    {
        if (leftPose != null && !IsInRange(leftPose))
        {
            leftPose = null;
        }
        if (poserActive || goose.dragger.active)
        {
            return;
        }
        foreach (GoosePose pose in GoosePose.allPoses)
        {
            if (pose != leftPose && IsInRange(pose))
            {
                Activate(pose);
                return;
            }
        }
    }

    bool IsInRange(GoosePose pose)
    {
        Vector3 offset = pose.transform.position - goose.transform.position;
        offset.y = 0;
        return offset.magnitude < pose.radius;
    }

    void Activate(GoosePose pose)
    {
        currentPose = pose;
        poserActive = true;
        blockBeak = true;
        jukebox.Play(pose.clip);
        goose.SwapToState(goose.poseState);
    }

    public void Deactivate()
    {
        if (!poserActive)
        {
            return;
        }
        poserActive = false;
        blockBeak = false;
        leftPose = currentPose;
        jukebox.Stop();
        goose.SwapToState(goose.normalState);
    }

    /// <summary>
    /// Animation event from the pose clip: pecks the pose's switch.
    /// </summary>
    public void UseSwitchOfPose(AnimationEvent animationEvent)
    {
        if (poserActive && currentPose.poseSwitch != null)
        {
            currentPose.poseSwitch.Peck(goose.switchUser, -1);
        }
    }
}
