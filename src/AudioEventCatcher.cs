/*
 * Plays a named FMOD one-shot at customSoundTransform when one is assigned, and otherwise at this
 * object's own transform.
 */
using UnityEngine;

public class AudioEventCatcher : MonoBehaviour
{

    public Transform customSoundTransform;

    private void PlayAudioEvent(string eventName)
    {

        // Unity's bool conversion is false for an unassigned or destroyed transform, so either
        // case falls back to this object's transform.
        if (customSoundTransform)
        {
            AudioManager.TriggerOneShotEvent(eventName, customSoundTransform);
            return;
        }
        AudioManager.TriggerOneShotEvent(eventName, transform);
    }
}
