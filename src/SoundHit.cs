using UnityEngine;

/// <summary>
/// The object spawned for a hit sound (BaseManager.RequestAudioSource); it holds the audio source to
/// play through.
/// </summary>
public class SoundHit : MonoBehaviour
{
    /// <summary>
    /// Set by the requester: true when the sound object is meant to stay on its parent.
    /// </summary>
    public bool permanent;
    public AudioSource audioS;
}
