/*
 * Describes a fixed camera shot at this object's position, which CameraManager blends toward by
 * the override strength.
 */
using UnityEngine;

public class OverrideCamera : MonoBehaviour
{
	public Vector3 angle;

	public float distanceBack;

	[Header("zoom")]
	public bool customZoomedOutDistance;

	public float distanceBackZoomedOut;

	public CameraManager.Frame ToFrame(bool zoomedOut = false)
	{
		CameraManager.Frame result = default(CameraManager.Frame);
		Vector3 position = base.transform.position;
		result.center = position;
		result.centerOfTargets = position;
		result.centerOfPrimaryTargets = position;
		Vector3 worldAngle = angle;
		// The local angle turns with the parent's world yaw, so the object needs a parent
		// transform.
		worldAngle.y += base.transform.parent.rotation.eulerAngles.y;
		result.angle = worldAngle;
		result.distanceBack = distanceBack;
		if (zoomedOut && customZoomedOutDistance)
		{
			result.distanceBack = distanceBackZoomedOut;
		}
		return result;
	}
}
