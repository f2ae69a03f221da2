using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// The camera rig as a scene holds it: the manager's object turns at the frame's centre, a pivot
/// under it tilts, and the camera sits behind the pivot at the frame's distance. Bounds over the
/// ground, the fence's shepherd, depth of field, AO by zoom, a UI camera and the hand-drawn side
/// camera.
/// </summary>
public partial class Scene
{
    partial void AddCamera()
    {
        var rig = cameraManager.gameObject;
        rig.GetComponent<Camera>().enabled = false;
        var pivot = Make("CameraPivot", rig, rig.transform.position);
        var cam = Make("Camera", pivot, rig.transform.position);
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0, -cameraManager.defaultDistanceStandard);
        var camera = cam.AddComponent<Camera>();
        camera.fieldOfView = 30;
        camera.cullingMask = ~(1 << 9);
        cameraManager.myCamera = camera;
        cameraManager.rotationPivot = pivot.transform;
        cameraManager.fmodListenerParent = cam.transform;
        cameraManager.cameraShepherd.shepherdActive = true;
        // The rig is what ambience volumes feel; it stays out of raycasts.
        rig.layer = 2;
        rig.AddComponent<Rigidbody>().isKinematic = true;
        var feeler = rig.AddComponent<SphereCollider>();
        feeler.isTrigger = true;
        feeler.radius = 0.5f;

        // The view is kept over the ground.
        cameraManager.useBounds = true;
        var bounds = Make("CameraBounds", null, Vector3.zero);
        bounds.SetActive(false);
        bounds.AddComponent<CameraBounds>().iterations = 2;
        var boundsBox = Make("CameraBoundsBox", bounds, new Vector3(0, -0.5f, 0), typeof(BoxCollider));
        boundsBox.layer = 2;
        boundsBox.GetComponent<BoxCollider>().isTrigger = true;
        boundsBox.GetComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        bounds.AddComponent<CameraBoundsColliders>();
        bounds.SetActive(true);

        var postProcessing = rig.GetComponent<PostProcessingManager>();
        postProcessing.disableWhenPaused = true;
        postProcessing.zoomFullAO = cameraManager.defaultDistanceStandard;
        postProcessing.zoomNoAO = cameraManager.defaultDistanceZoom;
        var profile = postProcessing.postProcessVolume.profile;
        profile.GetSetting<AmbientOcclusion>().enabled.value = true;
        profile.GetSetting<AmbientOcclusion>().intensity.value = 1;
        profile.AddSettings<DepthOfField>().enabled.value = true;
        var depthOfField = rig.AddComponent<DepthOfFieldController>();
        depthOfField.multiplyApertureValue = true;
        depthOfField.scalar = 0.1f;

        var handDrawn = Make("HandDrawnCamera", null, Vector3.zero);
        var handDrawnCamera = handDrawn.AddComponent<HandDrawnCamera>();
        handDrawnCamera.myCamera = handDrawn.AddComponent<Camera>();
        handDrawnCamera.myCamera.cullingMask = 1 << 9;
        handDrawnCamera.mainCamera = camera;
        handDrawnCamera.mainCamerablur = cameraManager.blurEffect;
    }

    /// <summary>The UI camera, in the base scene.</summary>
    partial void AddUICamera()
    {
        var ui = Make("UICamera", null, new Vector3(0, 100, 0));
        ui.AddComponent<Camera>().orthographic = true;
        ui.AddComponent<UICameraResizer>();
        ui.AddComponent<UICameraManager>().menuCamera = ui.GetComponent<Camera>();
    }
}
