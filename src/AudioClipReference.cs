/*
 * Serializable pairing of an audio clip with a volume between 0 and 1 that defaults to full
 * volume.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipReference {

    [Range(0f,1f)]
    public float volume;
    public AudioClip clip;

    public AudioClipReference()
    {
        volume = 1f;
    }
}
