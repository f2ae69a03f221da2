using System;
using FMODUnity;
using UnityEngine;

/// <summary>
/// A prop's own sounds: grab and release one-shots at the handle, and the custom honks the goose
/// makes with the prop in its beak (played by GooseHonker).
/// </summary>
[Serializable]
public class PropSounds
{
    [EventRef]
    public string grabSound;
    [EventRef]
    public string releaseSound;

    public bool hasCustomHonkSound;
    [EventRef]
    public string customHonkSound;
    public bool hasCustomHonkInsideSound;
    [EventRef]
    public string customHonkInsideSound;

    private Prop prop;

    public void Initialize(Prop prop)
    {
        this.prop = prop;
    }

    public void TriggerSoundGrab(BeakHandle handle)
    {
        PlayAt(grabSound, handle);
    }

    public void TriggerSoundRelease(BeakHandle handle)
    {
        PlayAt(releaseSound, handle);
    }

    /// <summary>
    /// Plays at the handle, or at the prop when no handle is given; an unset event plays nothing.
    /// </summary>
    void PlayAt(string eventPath, BeakHandle handle)
    {
        if (string.IsNullOrEmpty(eventPath))
        {
            return;
        }
        Vector3 position = handle != null ? handle.transform.position : prop.transform.position;
        RuntimeManager.PlayOneShot(eventPath, position);
    }
}
