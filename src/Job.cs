using UnityEngine;

/// <summary>
/// Something a person does in the world (tend the hats, cower, brandish...). Its object is
/// switched off when the job no longer applies, as Gardener does with the hat job.
/// </summary>
public class Job : MonoBehaviour
{
}
