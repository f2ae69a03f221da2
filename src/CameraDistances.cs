/*
 * Keeps the camera's clip planes, shadow distance and a focus range in step with how far the
 * camera sits behind its pivot. The constructor records the starting planes and distance, and
 * Update shifts both planes by the change in distance. SetFocalArea then reads the updated near
 * plane, so Update must come first.
 */
using UnityEngine;

public class CameraDistances
{
	public CameraManager cameraManager;

	public float focusAreaMin;

	public float focusAreaMax;

	public float currentNearPlane;

	public float currentFarPlane;

	private float originalDistanceToTargetFrame;

	private float originalNearPlane;

	private float originalFarPlane;

	public CameraDistances(CameraManager cameraManager)
	{
		this.cameraManager = cameraManager;
		originalNearPlane = cameraManager.myCamera.nearClipPlane;
		originalFarPlane = cameraManager.myCamera.farClipPlane;
		// The camera is a child pushed back along local -z, so the negated z is its distance
		// behind the pivot.
		originalDistanceToTargetFrame = -cameraManager.myCamera.transform.localPosition.z;
	}

	private void AddFocus(Vector3 cameraPosition, Transform newObject)
	{
		float distance = Vector3.Distance(cameraPosition, newObject.position);
		focusAreaMin = Mathf.Min(distance, focusAreaMin);
		focusAreaMax = Mathf.Max(distance, focusAreaMax);
	}

	/// <summary>
	/// The far end is the larger of the bottom-left corner and screen-center distances from the
	/// camera to the pivot's horizontal plane.
	/// </summary>
	public void SetFocalArea()
	{
		float bottomCornerDistance = DistanceAtBottomCorners();
		focusAreaMin = currentNearPlane;
		focusAreaMax = bottomCornerDistance;
		focusAreaMax = Mathf.Max(bottomCornerDistance, DistanceAtCenter());
	}

	private float DistanceAtScreenPoint(float x, float y)
	{
		Plane plane = new Plane(Vector3.up, cameraManager.transform.position);
		Ray ray = cameraManager.myCamera.ScreenPointToRay(new Vector3(x, y, 0f));
		float enter;
		plane.Raycast(ray, out enter);
		return Vector3.Distance(cameraManager.myCamera.transform.position, ray.GetPoint(enter));
	}

	private float DistanceAtBottomCorners()
	{
		return DistanceAtScreenPoint(0f, 0f);
	}

	private float DistanceAtCenter()
	{
		return DistanceAtScreenPoint(cameraManager.myCamera.pixelWidth / 2, cameraManager.myCamera.pixelHeight / 2);
	}

	public void Update()
	{
		float distanceBack = -cameraManager.myCamera.transform.localPosition.z;
		// Keeps each plane's original gap to the pivot: with near 0.3 at distance 22.5, moving
		// back to 30 gives 30 + (0.3 - 22.5) = 7.8. The 0.01 floor stops a plane reaching zero or
		// below.
		currentNearPlane = Mathf.Max(0.01f, distanceBack + (originalNearPlane - originalDistanceToTargetFrame));
		currentFarPlane = Mathf.Max(0.01f, distanceBack + (originalFarPlane - originalDistanceToTargetFrame));
		cameraManager.myCamera.nearClipPlane = currentNearPlane;
		cameraManager.myCamera.farClipPlane = currentFarPlane;
		QualitySettings.shadowDistance = currentFarPlane;
	}
}
