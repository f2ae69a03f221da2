/*
 * Static helpers over the FMODUnity runtime for one-shots and long-lived event instances. Each
 * entry point checks for an empty event name, logs, and returns without playing. BeginEvent and
 * EndEvent form a pair: BeginEvent returns an instance (optionally not yet started) positioned at
 * a transform, and EndEvent stops and releases it.
 */
using FMOD.Studio;
using UnityEngine;

public class AudioManager
{
    public static void TriggerOneShotEvent(string eventName)
	{
		if (string.IsNullOrEmpty(eventName))
		{
            Debug.LogWarning("Attempting to play FMOD sound but no event was provided");
			return;
		}
        var description = FMODUnity.RuntimeManager.GetEventDescription(eventName);
        // An unknown event path yields an invalid description, so it is logged rather than played.
        if(!description.isValid())
        {
            Debug.LogError("Attempting to play FMOD event, but event is invalid: " + eventName);
            return;
        }
        // A 3D event with no position still plays, but with a warning.
        description.is3D(out bool is3d);
        if(is3d)
        {
            Debug.LogWarning("Attempting to play 3D FMOD sound with no position");
        }
        FMODUnity.RuntimeManager.PlayOneShot(eventName);
	}

	public static void TriggerOneShotEvent(string eventName, Vector3 position)
	{
		if (string.IsNullOrEmpty(eventName))
		{
            Debug.LogError("Attempting to play FMOD sound but no event was provided");
			return;
		}
        FMODUnity.RuntimeManager.PlayOneShot(eventName, position);
	}

	public static void TriggerOneShotEvent(string eventName, Transform transform)
	{
		if (string.IsNullOrEmpty(eventName))
		{
            Debug.LogError("Attempting to play FMOD sound but no event was provided");
			return;
		}
        if (SharedAudioEvents.instance.logOneShots)
        {
            Debug.Log("playing FMOD event: +" + eventName + " from: " + transform);
        }
		// A null transform falls back to playing with no position instead of throwing.
		if (transform == null)
		{
            Debug.LogWarning("Attempting to play FMOD sound attached to transform, but no transform is null\nAttempting to play without transform position");
            FMODUnity.RuntimeManager.PlayOneShot(eventName);
			return;
		}
        FMODUnity.RuntimeManager.PlayOneShot(eventName, transform.position);
	}

    public static void TriggerOneShotEventWithParameters(string eventName, Transform transform, string parameterName, float parameterValue)
    {
        if (string.IsNullOrEmpty(eventName))
        {
            // An empty name returns here without logging, unlike the other overloads.
            return;
        }

        if (SharedAudioEvents.instance.logOneShots)
        {
            Debug.Log("playing FMOD SOUND +" + eventName + " with: " + parameterName + " set to " + parameterValue);
        }

        FMOD.Studio.EventInstance instance = FMODUnity.RuntimeManager.CreateInstance(eventName);
        instance.setParameterValue(parameterName, parameterValue);
        // The 3D position is taken once from the transform's current state; nothing here updates
        // it later.
        instance.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(transform.gameObject));
        instance.start();
        // Releasing right after start lets FMOD free the instance once it finishes playing, so the
        // caller keeps no handle.
        instance.release();
    }

    public static FMODUnity.StudioEventEmitter AddEmitter(string eventName, GameObject gameObject)
    {
        FMODUnity.StudioEventEmitter emitter = gameObject.AddComponent<FMODUnity.StudioEventEmitter>();
        emitter.Event = eventName;
        return emitter;
    }

    public static EventInstance BeginEvent(string eventName, Transform transform, bool startNow = true)
    {
        if(string.IsNullOrEmpty(eventName))
        {
            Debug.LogWarning("I've been asked to begin an event, but there is no eventName");
            // The default instance is not valid, so a later EndEvent on it does nothing.
            return new EventInstance();
        }

        EventInstance eventInstance = FMODUnity.RuntimeManager.CreateInstance(eventName);
        eventInstance.set3DAttributes(FMODUnity.RuntimeUtils.To3DAttributes(transform.gameObject));
        // Passing false lets the caller set parameters before playback begins.
        if (startNow) eventInstance.start();
        return eventInstance;
    }

    public static void EndEvent(EventInstance eventInstance)
    {
        if (eventInstance.isValid())
        {
            eventInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
            eventInstance.release();
        }
    }
}
