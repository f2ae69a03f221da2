/*
 * Registers itself in CameraTargets' shared list while enabled. ShouldInclude tells whether, and
 * how far, a camera reference point should be pulled toward this object.
 */
using System.Collections.Generic;
using UnityEngine;

// use to have things "in" the camera view without actually framing toward the object
public class WorldCameraTarget : MonoBehaviour
{
	public float includeDistance = 4;
	public float startBlendDistance = -1;

	public bool ShouldInclude(Vector3 position, out Vector3 blendedPosition)
	{
		var worldPosition = transform.position;
		var distanceMin = startBlendDistance;
		// The outer limit is the larger of the two distances, so the default of -1 means no blend
		// band and a hard edge at includeDistance.
		if (startBlendDistance < includeDistance)
		{
			distanceMin = includeDistance;
		}
		var testDistSq = (position - worldPosition).sqrMagnitude;
		if (testDistSq > distanceMin * distanceMin)
		{
			// too far away
			blendedPosition = position;
			return false;
		}
		var testDist = Mathf.Sqrt(testDistSq);
		// Inside includeDistance, the point is pulled fully onto this object. In the blend band,
		// for example with include 4 and blend start 8, a distance of 6 gives t = 0.5.
		var t = testDist <= includeDistance ? 1f : Mathf.InverseLerp(startBlendDistance, includeDistance, testDist);
		blendedPosition = Vector3.Lerp(position, worldPosition, t);
		return true;
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawWireSphere(transform.position, 0.05f);
		Gizmos.DrawWireSphere(transform.position, includeDistance);
		if (startBlendDistance > includeDistance)
		{
			Gizmos.DrawWireSphere(transform.position, startBlendDistance);
		}
	}
	private void OnEnable()
	{
		CameraTargets.worldCameraTargets.Add(this);
	}
	private void OnDisable()
	{
		CameraTargets.worldCameraTargets.Remove(this);
	}
}
