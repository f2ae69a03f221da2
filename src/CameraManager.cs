/*
 * Drives the game camera each LateUpdate. It reads the zoom preference, builds a target Frame from
 * the tracked targets and the angle data sampled under them, damps the current Frame toward it,
 * and places the yaw transform, pitch pivot and camera child from that Frame. Clip planes and the
 * focus range are then refreshed, and bounds plus the CameraShepherd fence correction move the
 * result last. GetFrame stores the sampled fence for that correction, and the SmoothDamp velocity
 * fields carry over between frames.
 */
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraManager : MonoBehaviour
{
	/// <summary>
	/// One camera setup: the point it orbits, the target centers, how far back the camera sits, and
	/// Euler angles in degrees.
	/// </summary>
	public struct Frame
	{
		public Vector3 center;

		public Vector3 centerOfTargets;

		public Vector3 centerOfPrimaryTargets;

		public float distanceBack;

		public Vector3 angle;

		/// <summary>
		/// Angles are lerped as plain numbers, not by the shortest arc, so 350 and 10 at t = 0.5
		/// give 180.
		/// </summary>
		public static Frame Lerp(Frame a, Frame b, float t)
		{
			return new Frame
			{
				center = Vector3.Lerp(a.center, b.center, t),
				centerOfTargets = Vector3.Lerp(a.centerOfTargets, b.centerOfTargets, t),
				centerOfPrimaryTargets = Vector3.Lerp(a.centerOfPrimaryTargets, b.centerOfPrimaryTargets, t),
				distanceBack = Mathf.Lerp(a.distanceBack, b.distanceBack, t),
				angle = new Vector3
				{
					x = Mathf.Lerp(a.angle.x, b.angle.x, t),
					y = Mathf.Lerp(a.angle.y, b.angle.y, t),
					z = Mathf.Lerp(a.angle.z, b.angle.z, t)
				}
			};
		}
	}

	[HideInInspector]
	public Folk followWhenIdle;

	public Frame targetFrame;

	public Frame currentFrame;

	public List<Vector3> pointsOfInterest;

	[Header("Tunings")]
	public Vector3 offset;

	public Vector3 offsetZoomedIn;

	private Vector3 positionVelocity;

	private Vector3 targetPositionVelocity;

	private Vector3 goosePositionVelocity;

	private Vector3 angleVelocity;

	private float distanceBackVelocity;

	public float dampTime = 0.15f;

	public float angleDampTime = 0.15f;

	public float defaultDistanceZoomedIn = 15f;

	public float defaultDistanceStandard = 22.5f;

	public float defaultDistanceZoom = 50f;

	[Header("Margins")]
	public float marginScalar = 1.2f;

	[Header("Object References")]
	public CameraButtons cameraButtons;

	public Camera myCamera;

	[HideInInspector]
	public CameraBounds cameraBounds;

	[HideInInspector]
	public bool isZoomedOut;

	public CameraDistances cameraDistances;

	public CameraTargets cameraTargets;

	public CameraShepherd cameraShepherd;

	public Transform rotationPivot;

	public BlurOptimized blurEffect;

	public Transform fmodListenerParent;

	public Transform nonHumanFallbackTarget;

	private CameraFence activeFence;

	[HideInInspector]
	private bool dontDampThisFrame;

	public static Vector3 currentCenter;

	[Header("Camera Settings")]
	public bool useBounds;

	public bool updatePosition = true;

	public bool updateRotation = true;

	public bool useMargins = true;

	public bool dontDamp;

	public bool drawExtraGizmos;

	public bool logVerbose;

	public bool dontBlurDuringPause;

	public bool logZoomLimit;

	private void Awake()
	{
		GameManager.instance.cameraManager = this;
		GameManager.instance.mainCamera = myCamera;
	}

	private void Start()
	{
		followWhenIdle = FolkMap.GetRandomPersonFor(AreaTracker.mostRecentArea, out nonHumanFallbackTarget);
		cameraDistances = new CameraDistances(this);
		currentFrame = GetFrame(CameraZoomPreference.Default);
		// The first damped frames therefore start from the standard distance, not the fitted one.
		currentFrame.distanceBack = defaultDistanceStandard;
		cameraTargets.Initialize();
		cameraButtons.Initialize();
	}

	private Vector3 GetPositionOnBounds(Vector3 point)
	{
		if (useBounds && cameraBounds != null)
		{
			return cameraBounds.Sample(point);
		}
		return point;
	}

	private float DistanceBackToFit(Vector3 center, Quaternion cameraRotation, Vector3 pos, float marginScalar)
	{
		pos = GetPositionOnBounds(pos);
		Vector3 toCenter = center - pos;
		Vector3 localOffset = Quaternion.Inverse(cameraRotation) * toCenter;
		float halfHeight = Mathf.Abs(localOffset.y);
		float halfWidth = Mathf.Abs(localOffset.x);
		halfHeight = Mathf.Max(halfHeight, halfWidth / myCamera.aspect);
		// This is the distance at which the half extent fills half the vertical field of view.
		// With a 60° fov, offsets y 5 and x 12 at 16:9 give max(5, 12 / 1.78) = 6.75. Then 6.75 /
		// tan 30° ≈ 11.7, which becomes 14.0 with the 1.2 margin.
		float distance = halfHeight / Mathf.Tan(myCamera.fieldOfView * 0.5f * Mathf.Deg2Rad);
		if (useMargins)
		{
			distance *= marginScalar;
		}
		return distance;
	}

	private float DistanceBackToFit(Vector3 center, Quaternion cameraRotation, List<Vector3> pointsOfInterest)
	{
		// Starting at 0 means an empty list yields 0, which leaves the default distance to win in
		// GetFrame.
		float distance = 0f;
		foreach (Vector3 point in pointsOfInterest)
		{
			distance = Mathf.Max(distance, DistanceBackToFit(center, cameraRotation, point, marginScalar));
		}
		return distance;
	}

	private Frame GetFrame(CameraZoomPreference zoomPreference)
	{
		Frame result = default(Frame);
		// The list is shared and refilled on every call, so afterwards it holds this frame's
		// targets for gizmos.
		pointsOfInterest.Clear();
		cameraTargets.AddPrimaryTargets(pointsOfInterest, out var gooseCenterHeight, followWhenIdle, nonHumanFallbackTarget);
		result.centerOfPrimaryTargets = CameraTargets.GetCenterOfPoints(pointsOfInterest, Quaternion.identity);
		Vector3 samplePosition = result.centerOfPrimaryTargets;
		// Angle data is sampled at the primary targets' center, but at gooseCenterHeight.
		samplePosition.y = gooseCenterHeight;
		CombinedCameraAngleData combinedCameraAngleData = CameraAngleManager.Instance.SamplePosition(samplePosition);
		result.angle = combinedCameraAngleData.cameraAngleData.angle;
		Quaternion rotation = Quaternion.Euler(result.angle);
		cameraTargets.AddSecondaryTargets(result.centerOfPrimaryTargets, pointsOfInterest, zoomPreference);
		Quaternion cameraRotation = Quaternion.Inverse(rotation);
		result.centerOfTargets = CameraTargets.GetCenterOfPoints(pointsOfInterest, cameraRotation);
		Vector3 centerOffset = offset;
		if (zoomPreference == CameraZoomPreference.ZoomedIn)
		{
			centerOffset = offsetZoomedIn;
		}
		result.center = result.centerOfTargets + rotation * centerOffset;
		float defaultDistance = defaultDistanceStandard;
		if (zoomPreference == CameraZoomPreference.ZoomedOut)
		{
			if (logZoomLimit)
			{
				Debug.Log("zoom limit: " + combinedCameraAngleData.cameraAngleData.zoomLimit);
			}
			// zoomLimit pulls the zoomed-out distance back toward standard. With the default
			// tunings, 0 gives 50, 1 gives 22.5, and 0.4 gives 50 + (22.5 - 50) × 0.4 = 39.
			defaultDistance = Mathf.Lerp(defaultDistanceZoom, defaultDistanceStandard, combinedCameraAngleData.cameraAngleData.zoomLimit);
		}
		else if (zoomPreference == CameraZoomPreference.ZoomedIn)
		{
			defaultDistance = defaultDistanceZoomedIn;
		}
		float widescreenAspect = 16f / 9f;
		// A view narrower than 16:9 pushes the camera back by the ratio. At 4:3, 1.333 / 1.778 =
		// 0.75, so 22.5 becomes 30.
		if (myCamera.aspect < widescreenAspect)
		{
			defaultDistance /= myCamera.aspect / widescreenAspect;
		}
		result.distanceBack = Mathf.Max(defaultDistance, DistanceBackToFit(result.center, rotation, pointsOfInterest));
		// Stored for the shepherd correction applied at the end of LateUpdate.
		activeFence = combinedCameraAngleData.cameraAnglePolygonData.cameraFence;
		if (combinedCameraAngleData.cameraAngleData.overrideCameraStrength > 0f)
		{
			// A positive strength blends toward the override camera's Frame. The lerps clamp t, so
			// a strength of 1 or more hands the shot fully to it.
			return Frame.Lerp(result, combinedCameraAngleData.cameraAnglePolygonData.overrideCamera.ToFrame(zoomPreference == CameraZoomPreference.ZoomedOut), combinedCameraAngleData.cameraAngleData.overrideCameraStrength);
		}
		return result;
	}

	private Frame GetDampedFrame(Frame currentFrame, Frame targetFrame)
	{
		if (dontDamp)
		{
			return targetFrame;
		}
		if (Time.deltaTime == 0f)
		{
			return currentFrame;
		}
		// Each part has its own velocity. Distance uses a fixed 0.1 s smoothing time instead of
		// dampTime, and angles use SmoothDampAngle so they turn the short way across 0/360.
		return new Frame
		{
			center = Vector3.SmoothDamp(currentFrame.center, targetFrame.center, ref positionVelocity, dampTime),
			centerOfTargets = Vector3.SmoothDamp(currentFrame.centerOfTargets, targetFrame.centerOfTargets, ref targetPositionVelocity, dampTime),
			centerOfPrimaryTargets = Vector3.SmoothDamp(currentFrame.centerOfPrimaryTargets, targetFrame.centerOfPrimaryTargets, ref goosePositionVelocity, dampTime),
			distanceBack = Mathf.SmoothDamp(currentFrame.distanceBack, targetFrame.distanceBack, ref distanceBackVelocity, 0.1f),
			angle = new Vector3
			{
				x = Mathf.SmoothDampAngle(currentFrame.angle.x, targetFrame.angle.x, ref angleVelocity.x, angleDampTime),
				y = Mathf.SmoothDampAngle(currentFrame.angle.y, targetFrame.angle.y, ref angleVelocity.y, angleDampTime),
				z = Mathf.SmoothDampAngle(currentFrame.angle.z, targetFrame.angle.z, ref angleVelocity.z, angleDampTime)
			}
		};
	}

	public void CatchUp()
	{
		dontDampThisFrame = true;
	}

	private void LateUpdate()
	{
		bool forceNoZoom = false;
		// With no active geese, or while an override target is set, zoom input is ignored and
		// reset to Default.
		if (GameManager.instance.activeGooseCount == 0 || cameraTargets.hasOverrideTarget)
		{
			forceNoZoom = true;
		}
		cameraButtons.Update(forceNoZoom);
		CameraZoomPreference cameraZoomPreference = cameraButtons.cameraZoomPreference;
		isZoomedOut = cameraZoomPreference == CameraZoomPreference.ZoomedOut;
		targetFrame = GetFrame(cameraZoomPreference);
		if (float.IsNaN(targetFrame.angle.y))
		{
			Debug.LogWarning("warning: camera's target angle y is nan");
		}
		if (dontDampThisFrame)
		{
			currentFrame = targetFrame;
			dontDampThisFrame = false;
		}
		else
		{
			currentFrame = GetDampedFrame(currentFrame, targetFrame);
		}
		if (updatePosition)
		{
			// The camera child sits distanceBack behind this transform along local -z, which
			// CameraDistances reads back.
			myCamera.transform.localPosition = new Vector3(0f, 0f, -currentFrame.distanceBack);
			base.transform.position = currentFrame.center;
		}
		if (updateRotation)
		{
			SetRotation(currentFrame.angle);
		}
		// Runs after position and rotation are set because it reads the camera's local z and casts
		// rays from the pose just set. Update must precede SetFocalArea, which uses the new near
		// plane.
		cameraDistances.Update();
		cameraDistances.SetFocalArea();
		if (useBounds)
		{
			// Bounds and the fence correction move only the transform, not currentFrame, so the
			// next damped frame starts from the unclamped center.
			base.transform.position = cameraBounds.PutFullViewInBounds(this);
		}
		base.transform.position += cameraShepherd.GetCorrectionForCamera(base.transform.position, activeFence);
		currentCenter = currentFrame.center;
		PostProcessingManager.instance.SetZoom(currentFrame.distanceBack);
	}

	public void SetRotation(Vector3 eulerAngles)
	{
		if (logVerbose)
		{
			Debug.Log("setting rotation with euler angles: " + eulerAngles.x + " " + eulerAngles.y + " " + eulerAngles.z);
		}
		// Yaw goes on this transform and pitch and roll go on the child pivot, so the camera
		// orbits the center about a vertical axis.
		base.transform.localEulerAngles = new Vector3(0f, eulerAngles.y, 0f);
		rotationPivot.localRotation = Quaternion.Euler(eulerAngles.x, 0f, eulerAngles.z);
	}

	public void PreviewAngle()
	{
		// Steps back from the current position by the offset rotated by the camera's world
		// rotation, and applies the angle sampled there without damping.
		Vector3 position = base.transform.position - myCamera.transform.rotation * offset;
		Vector3 angle = CameraAngleManager.Instance.SamplePosition(position).cameraAngleData.angle;
		SetRotation(angle);
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		if (cameraTargets != null)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawSphere(targetFrame.center, 0.1f);
		}
		if (pointsOfInterest != null)
		{
			Gizmos.color = Color.red;
			foreach (Vector3 point in pointsOfInterest)
			{
				Gizmos.DrawWireSphere(point, 0.02f);
			}
		}
		if (cameraBounds)
		{
			cameraBounds.DrawGizmosSelected();
		}
		cameraShepherd.DrawGizmos();
	}

	private void OnEnable()
	{
		BaseManager.SetListenerParent(fmodListenerParent);
	}

	private void OnDisable()
	{
		if (BaseManager.instance)
		{
			BaseManager.SetListenerParent(BaseManager.instance.transform);
		}
	}

	public static void SetBlurred(bool blurred)
	{
		if (!GameManager.instance.cameraManager.dontBlurDuringPause)
		{
			GameManager.instance.cameraManager.blurEffect.enabled = blurred;
		}
	}
}
