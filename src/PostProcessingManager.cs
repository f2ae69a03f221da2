/*
 * Singleton that sets post-processing from menu state and quality level, and scales ambient
 * occlusion with camera zoom. Refresh does nothing before Awake sets the instance. It turns
 * everything off in menus when disableWhenPaused is set and on quality levels 0 and 1. It uses
 * FXAA with zoom-driven AO on levels 2 and 3, and TAA with full AO from level 4 up.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;

public class PostProcessingManager : MonoBehaviour
{
	public static PostProcessingManager instance;

	public PostProcessVolume postProcessVolume;
	public PostProcessLayer postProcessLayer;

	public bool disableWhenPaused;

	[Header("ao scaling")]
	public bool isUsingCustomAOScalar;
	public float zoomFullAO;
	public float zoomNoAO;

	private AmbientOcclusion ambientOcclusion;
	float customAOScalar;
	float originalAOIntensity;

	private void Awake()
	{
		instance = this;

		postProcessVolume.profile.TryGetSettings(out ambientOcclusion);
		// Stored once, so scaling is always relative to the profile's starting intensity rather
		// than a previously scaled value.
		originalAOIntensity = ambientOcclusion.intensity.value;
		Refresh();
	}

	public static void Refresh()
	{
		if (instance == null) return;
		if (instance.disableWhenPaused && BaseManager.instance.isInMenu)
		{
			instance.postProcessLayer.antialiasingMode = PostProcessLayer.Antialiasing.None;
			instance.postProcessVolume.enabled = false;
			instance.isUsingCustomAOScalar = false;
			return;
		}

		var level = QualitySettings.GetQualityLevel();
		// disable post process on very low
		if (level < 2)
		{
			instance.postProcessLayer.antialiasingMode = PostProcessLayer.Antialiasing.None;
			instance.postProcessVolume.enabled = false;
			instance.isUsingCustomAOScalar = false;
			// Here isUsingCustomAOScalar is already false, so this call only records 0 and leaves
			// the volume and AO untouched.
			instance.SetCustomAOScalar(0);
		}
		// use fxa on low, handles transparency better
		else if (level < 4)
		{
			SetToFXA();
			instance.postProcessVolume.enabled = true;
			instance.isUsingCustomAOScalar = true;
		}
		else
		{
			SetToTAA();
			instance.postProcessVolume.enabled = true;
			// Custom scaling is on for the call, so AO goes back to full strength, then it is off.
			instance.isUsingCustomAOScalar = true;
			instance.SetCustomAOScalar(1);
			instance.isUsingCustomAOScalar = false;
		}
	}

	public static void SetToSMAA()
	{
		// nicer?
		instance.postProcessLayer.antialiasingMode = PostProcessLayer.Antialiasing.SubpixelMorphologicalAntialiasing;
		instance.postProcessLayer.subpixelMorphologicalAntialiasing.quality = SubpixelMorphologicalAntialiasing.Quality.Low;
	}

	public static void SetToTAA()
	{
		// less gray transparent with this one
		instance.postProcessLayer.antialiasingMode = PostProcessLayer.Antialiasing.TemporalAntialiasing;
		instance.postProcessLayer.temporalAntialiasing.jitterSpread = 0.75f;
		instance.postProcessLayer.temporalAntialiasing.stationaryBlending = 0.827f;
		instance.postProcessLayer.temporalAntialiasing.motionBlending = 0.733f;
		instance.postProcessLayer.temporalAntialiasing.sharpness = 0;
	}

	public static void SetToFXA()
	{
		// no temporal warping?
		instance.postProcessLayer.antialiasingMode = PostProcessLayer.Antialiasing.FastApproximateAntialiasing;
		instance.postProcessLayer.fastApproximateAntialiasing.fastMode = false;
	}

	public void SetZoom(float zoom)
	{
		// InverseLerp clamps to 0..1. For example, zoomNoAO 10, zoomFullAO 4 and zoom 7 give 0.5.
		var aoScalar = Mathf.InverseLerp(zoomNoAO, zoomFullAO, zoom);

		if (isUsingCustomAOScalar)
		{
			SetCustomAOScalar(aoScalar);
		}
	}

	public void SetCustomAOScalar(float aoScalar)
	{
		// The value is recorded even while custom scaling is off. A later call with that same
		// value is then skipped.
		if (customAOScalar != aoScalar)
		{
			instance.customAOScalar = aoScalar;
			if(isUsingCustomAOScalar)
			{
				if (customAOScalar == 0)
				{
                    postProcessVolume.enabled = false;
                    ambientOcclusion.enabled.value = false;
                }
				else
				{
                    postProcessVolume.enabled = true;
                    ambientOcclusion.enabled.value = true;
                    ambientOcclusion.intensity.value = originalAOIntensity * aoScalar;
                }
			}
		}
	}

	public void Update()
	{
		// Clears only the DepthNormals request from the main camera each frame, leaving its other
		// depth texture flags set.
		GameManager.instance.mainCamera.depthTextureMode &= ~DepthTextureMode.DepthNormals;
	}
}
