/*
 * After IK each frame, drives the depth of field from the camera manager's focus area. Focus
 * distance goes to the middle of the area; aperture and focal length, when enabled, become scalar
 * times the area's depth.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class DepthOfFieldController : MonoBehaviour, IPostIKUpdatable
{
	CameraManager cameraManager;

	PostProcessProfile profile;
	DepthOfField depthOfFieldSettings;

	public bool multiplyApertureValue;
	public bool multiplyFocalLengthValue;
	public float scalar;

	private void Awake()
	{
		cameraManager = GetComponentInParent<CameraManager>();

		var postProcessingVolume = GetComponent<PostProcessVolume>();
		profile = postProcessingVolume.profile;
		depthOfFieldSettings = profile.GetSetting<DepthOfField>();
	}

	public void PostIKUpdate()
	{
		// For example, a focus area from 2 to 6 with scalar 0.5 gives 2, and focus distance
		// becomes 4.
		var desiredAperture = scalar * (cameraManager.cameraDistances.focusAreaMax - cameraManager.cameraDistances.focusAreaMin);
		if (multiplyApertureValue)
		{
			depthOfFieldSettings.aperture.Override(desiredAperture);
		}

		if (multiplyFocalLengthValue)
		{
			depthOfFieldSettings.focalLength.Override(desiredAperture);
		}

		depthOfFieldSettings.focusDistance.Override((cameraManager.cameraDistances.focusAreaMax + cameraManager.cameraDistances.focusAreaMin) / 2f);
	}
}
