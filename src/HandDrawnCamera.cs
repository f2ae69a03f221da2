/*
 * Keeps a second camera matched to the main camera for its own layers. While the main camera's
 * blur is on, it disables itself and adds those layers to the main camera instead.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class HandDrawnCamera : MonoBehaviour
{
	public Camera mainCamera;
	public Camera myCamera;

	public BlurOptimized mainCamerablur;

	LayerMask cullingMask;

	public void Start()
	{
		cullingMask = myCamera.cullingMask;
	}

	public void LateUpdate()
	{
		if (mainCamerablur.enabled)
		{
			myCamera.enabled = false;
			mainCamera.cullingMask |= cullingMask;
		}
		else
		{
			if (!myCamera.enabled)
			{
				myCamera.enabled = true;
				mainCamera.cullingMask ^= cullingMask;
			}

			var before = myCamera.clearFlags;
			myCamera.CopyFrom(mainCamera);
			// The clear flags and culling mask are put back after CopyFrom so this camera keeps
			// its own.
			myCamera.clearFlags = before;
			myCamera.cullingMask = cullingMask;
		}
	}
}
