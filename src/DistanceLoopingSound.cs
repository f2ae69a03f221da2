/*
 * Runs a looping FMOD event on this object while it is enabled. Every frame it sets one parameter
 * from 0 to 1 according to the distance to another transform. That transform comes from the
 * inspector, or from the GameCollections registry in Start when transformReference is set.
 */
using UnityEngine;

public class DistanceLoopingSound : MonoBehaviour
{
    private FMOD.Studio.EventInstance eventInstance;
	public float distanceAt0;
	public float distanceAt1;
	public Transform transformToMeasure;
    [ManagedReferenceName]
    public string transformReference;
    [FMODUnity.EventRef]
    public string eventName;
	public string parameterName;

    [Header("debug")]
    public bool logVerbose;

    void OnEnable ()
    {
        eventInstance = AudioManager.BeginEvent(eventName, transform);
    }

	private void OnDisable()
	{
        AudioManager.EndEvent(eventInstance);
	}

	void Start()
	{
		if (!string.IsNullOrEmpty(transformReference))
		{
			// A registered object found by reference name replaces the inspector-assigned
			// transform.
			transformToMeasure = GameCollections.GetRegisteredObject<Transform>(transformReference);
		}
	}

	void Update ()
	{
		float distance = (transformToMeasure.position - transform.position).magnitude;
		// The result is clamped to 0 to 1. For example, with distanceAt0 = 2 and distanceAt1 = 10,
		// a distance of 6 gives 0.5, 1 gives 0, and 12 gives 1. Swapping the two distances
		// reverses the direction.
		float percent = Mathf.InverseLerp(distanceAt0, distanceAt1, distance);
		eventInstance.setParameterValue(parameterName, percent);
        if(logVerbose)
        {
            Debug.Log(this + parameterName + percent);
        }
	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.cyan;
		// Draws both thresholds as spheres around this object.
		Gizmos.DrawWireSphere(transform.position, distanceAt0);
		Gizmos.DrawWireSphere(transform.position, distanceAt1);
	}
}
