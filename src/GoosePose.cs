using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pose spot: a goose that comes within radius is pulled onto this transform and plays clip.
/// </summary>
public class GoosePose : MonoBehaviour
{
    /// <summary>
    /// Every enabled pose spot, searched by GoosePoser.
    /// </summary>
    public static List<GoosePose> allPoses = new List<GoosePose>();

    public AnimationClip clip;
    public float radius = 0.3f;
    /// <summary>
    /// When set, a stick flick does not leave the pose.
    /// </summary>
    public bool gooseCantExit;
    /// <summary>
    /// Pecked when the pose clip's animation event calls Goose.UseSwitchOfPose.
    /// </summary>
    public PeckSwitch poseSwitch;

    void OnEnable()
    {
        allPoses.Add(this);
    }

    void OnDisable()
    {
        allPoses.Remove(this);
    }
}
