/*
 * Drives the scene through scripted input and checks the camera: how CameraManager frames the
 * goose, people and world targets, how zoom input sets the distance back and the clip planes, how
 * angle samples blend yaw, tilt, zoom limit and override, how bounds clamp the view, and how
 * post-processing, pause blur and the UI camera follow settings. The helper properties read the
 * manager's camera, its local z as the distance back, named angle samples and the volume's
 * profile. Most tests start the game, play input, then compare positions or angles within a
 * tolerance.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

public class CameraTests : TestEngine
{
    CameraManager Manager => scene.cameraManager;
    Camera Cam => scene.cameraManager.myCamera;
    float Back => Cam.transform.localPosition.z;
    CameraAngleSample Sample(int i) => scene.named["AngleSample" + i].GetComponent<CameraAngleSample>();
    PostProcessProfile Profile => Manager.GetComponent<PostProcessVolume>().profile;

    /// <summary>Where the ray through the viewport point meets the ground.</summary>
    Vector3 OnGround(float x, float y)
    {
        // The ray is followed to height zero with t = -origin.y / direction.y: a ray from y 10
        // with direction y -0.5 meets the ground at t 20. Tests use it to find the ground point a
        // screen edge shows.
        var ray = Cam.ViewportPointToRay(new Vector3(x, y, 0));
        return ray.GetPoint(-ray.origin.y / ray.direction.y);
    }

    [Fact]
    public void CameraFollowsTheWalkingGooseFromBehind()
    {
        StartGame();
        Play("hold run", "stick 1 0", "frames 100");
        // Running, the frame leads the goose.
        Assert.InRange(Manager.transform.position.x - scene.goose.transform.position.x, 0.5f, 1.5f);
        Play("stick 0 0", "frames 50");
        var goose = scene.goose.transform.position;
        Assert.True(goose.x > 3);
        // The head, 0.3 ahead of the goose, is framed too.
        Assert.InRange(Manager.transform.position.x - goose.x, 0f, 0.3f);
        // Once the goose stops, the camera sits 17 to 17.5 behind it in z.
        Assert.InRange(Cam.transform.position.z - goose.z, -17.5f, -17f);
    }

    [Fact]
    public void NearPeopleAndWorldTargetsJoinTheFrameUnlessPeopleAreIgnored()
    {
        StartGame();
        // The person stands 2 to the right and the well 3 to the left; with includeDistance 2 and
        // startBlendDistance 6 the well is expected as a point between x -3 and -2, not where it
        // stands.
        scene.person.transform.position = new Vector3(2, 0, 0);
        var well = new GameObject("Well").AddComponent<WorldCameraTarget>();
        well.transform.position = new Vector3(-3, 0, 0);
        well.includeDistance = 2;
        well.startBlendDistance = 6;
        Play("frames 2");
        Assert.Contains(scene.person, Manager.cameraTargets.peopleInFocus);
        Assert.Contains(Manager.pointsOfInterest, p => p.x < -2 && p.x > -3);
        // With the defaults, a target within includeDistance is framed where it stands.
        well.includeDistance = 4;
        well.startBlendDistance = -1;
        Play("frames 2");
        Assert.Contains(Manager.pointsOfInterest, p => Mathf.Abs(p.x + 3) < 0.01f);

        // CameraFocus 1 drops people from focus; the well, moved to -7 with includeDistance 4 and
        // no blend, adds no point left of x -1.
        SettingsWardrobe.Instance.CameraFocus.Value = 1;
        well.transform.position = new Vector3(-7, 0, 0);
        Play("frames 2");
        Assert.Empty(Manager.cameraTargets.peopleInFocus);
        Assert.DoesNotContain(Manager.pointsOfInterest, p => p.x < -1);
    }

    [Fact]
    public void ZoomButtonsHeldOrToggledSetTheDistanceAndTheClipPlanes()
    {
        StartGame();
        // Held zoom out for 60 frames reaches 50 back, and the near plane becomes 50 + 0.3 - 22.5
        // = 27.8, the 0.3 near plane moved out by how far the camera is beyond 22.5; the far plane
        // matches the shadow distance. Held zoom in reaches 15 back with a near plane of 0.01.
        Play("hold zoomout", "frames 60");
        Assert.Equal(-50f, Back, 1);
        Assert.Equal(50f + 0.3f - 22.5f, Cam.nearClipPlane, 1);
        Assert.Equal(Cam.farClipPlane, QualitySettings.shadowDistance);
        Play("release zoomout", "hold zoomin", "frames 60");
        Assert.Equal(-15f, Back, 1);
        Assert.Equal(0.01f, Cam.nearClipPlane);

        Play("release zoomin", "frames 60");
        // With ZoomToggle on, a press moves to a preset: zoom out goes to 50 back, and zoom in
        // then returns to 22.5 rather than the held-button 15.
        SettingsWardrobe.Instance.ZoomToggle.Value = 1;
        Play("press zoomout", "frames 60");
        Assert.Equal(-50f, Back, 1);
        Play("press zoomin", "frames 60");
        Assert.Equal(-22.5f, Back, 1);
    }

    [Fact]
    public void AngleZoomLimitAndOverrideAreBlendedFromTheTriangleCorners()
    {
        StartGame();
        Sample(1).angle = new Vector3(40, 90, 0);
        Sample(1).zoomLimit = 1;
        Play("hold zoomout", "frames 60");
        // The goose stands about halfway between corners 1 and 2 (turned 20).
        Assert.InRange(Manager.transform.eulerAngles.y, 54.5f, 55.5f);
        Assert.InRange(Back, -36.5f, -36f);

        var view = new GameObject("Override").AddComponent<OverrideCamera>();
        view.transform.SetParent(scene.root.transform);
        view.angle = new Vector3(60, 0, 0);
        view.distanceBack = 30;
        // Each triangle's polygon data gets the override and the element is written back, which is
        // needed if tris holds value types, as changing the copy alone would not reach the list.
        var tris = CameraAngleManager.Instance.tris;
        for (int i = 0; i < tris.Count; i++)
        {
            var tri = tris[i];
            tri.polygonData.overrideCamera = view;
            tris[i] = tri;
        }
        // With full override strength at corners 1 and 2, the view takes the override's 30 back
        // and 60 tilt.
        Sample(1).overrideCameraStrength = Sample(2).overrideCameraStrength = 1;
        Play("release zoomout", "frames 60");
        Assert.Equal(-30f, Back, 1);
        Assert.Equal(60f, Manager.rotationPivot.eulerAngles.x, 1);
    }

    [Fact]
    public void TheViewTurnsAndTiltsAsTheGooseCrossesTheVillage()
    {
        StartGame();
        Assert.Equal(0f, Manager.transform.eulerAngles.y, 1);
        Assert.Equal(40f, Manager.rotationPivot.eulerAngles.x, 1);
        // The goose is moved to (30, 0, -30), and after 100 frames the blend is expected at yaw
        // 348 and tilt 37, from the 0 and 40 at the start.
        scene.goose.transform.position = new Vector3(30, 0, -30);
        Play("frames 100");
        Assert.Equal(348f, Manager.transform.eulerAngles.y, 1);
        Assert.Equal(37f, Manager.rotationPivot.eulerAngles.x, 1);
    }

    [Fact]
    public void AnAngleOfNoNumberIsWarnedOnTheFrameItIsSampled()
    {
        StartGame();
        // A NaN yaw on a sample is caught when the angle is sampled, and exactly one warning is
        // logged on that frame.
        Sample(1).angle = new Vector3(40, float.NaN, 0);
        Play("frames 1");
        Assert.Equal(1, CountLines("camera's target angle y is nan"));
    }

    [Fact]
    public void BoundsKeepTheViewOverTheGroundAndTheFenceHasTheLastSay()
    {
        StartGame();
        // 1200 frames walking right carry the goose past x 45, yet the view's right edge, viewport
        // (1, 0.5), meets the ground no further than x 50. Widening the fence to 20 deep then
        // limits the top edge, viewport (0.5, 1), to z 10.
        Play("stick 1 0", "frames 1200");
        Assert.True(scene.goose.transform.position.x > 45);
        Assert.InRange(OnGround(1, 0.5f).x, 49.5f, 50.01f);

        scene.named["CameraFence"].GetComponent<BoxCollider>().size = new Vector3(100, 100, 20);
        Play("stick 0 0", "frames 2");
        Assert.InRange(OnGround(0.5f, 1).z, 9.5f, 10.01f);
    }

    [Fact]
    public void RunningPastTheTrianglesLogsNoExceptionAndTheViewStaysInTheBounds()
    {
        StartGame();
        // 700 frames running carry the goose past x 52, beyond the angle triangles; no logged
        // exception is allowed and the right edge must stay within x 50.
        Play("hold run", "stick 1 0", "frames 700");
        Assert.True(scene.goose.transform.position.x > 52);
        Assert.Equal(0, CountLines("Exception"));
        Assert.InRange(OnGround(1, 0.5f).x, 49.5f, 50.01f);
    }

    [Fact]
    public void BesideTheGardenerTheFrameCentreLiesBetweenThem()
    {
        StartGame();
        // Walking diagonally for 145 frames ends beside the gardener; the frame centre is expected
        // between the goose's position plus 0.5 and 6, on both x and z.
        Play("stick 1 1", "frames 145", "stick 0 0", "frames 60");
        var goose = scene.goose.transform.position;
        Assert.InRange(Manager.transform.position.x, goose.x + 0.5f, 6f);
        Assert.InRange(Manager.transform.position.z, goose.z + 0.5f, 6f);
    }

    [Fact]
    public void WithNoGooseTheCameraFramesThePersonOfTheAreaOrARegisteredObject()
    {
        StartScene();
        Loading.LoadGame(0);
        // The goose is deactivated after loading and before any frame; with no goose the person's
        // head becomes a point of interest.
        scene.goose.gameObject.SetActive(false);
        Play("frames 2");
        Assert.Contains(scene.person.head.position, Manager.pointsOfInterest);

        // A fresh session and scene are built, and every folk area keeps its area but names "Well"
        // as its managed reference; with peckSwitch registered under that name, its position is
        // framed.
        NewSession();
        scene = Scene.Build();
        var areas = scene.baseManager.folkMap.areas;
        for (int i = 0; i < areas.Length; i++)
        {
            areas[i] = new FolkMap.FolkArea { area = areas[i].area, managedReference = "Well" };
        }
        Loading.LoadGame(0);
        GameCollections.RegisterObject("Well", scene.peckSwitch);
        scene.goose.gameObject.SetActive(false);
        EngineLoop.RunFrames(2);
        Assert.Contains(scene.peckSwitch.transform.position, Manager.pointsOfInterest);
    }

    [Fact]
    public void PostProcessingFollowsQualityZoomAndMenus()
    {
        StartGame();
        var quality = SettingsWardrobe.Instance.GraphicsQuality;
        var processing = PostProcessingManager.instance;
        var ambientOcclusion = Profile.GetSetting<AmbientOcclusion>();
        float fullAO = ambientOcclusion.intensity.value;
        // The finally block sets quality back to 5 and applies it even when an assertion fails, so
        // the lower level held by the settings instance does not carry into later tests.
        try
        {
            // Level 1 turns the volume off; level 3 selects FXAA, and zooming out there drives AO
            // intensity to about zero.
            quality.Value = 1;
            quality.Apply();
            Assert.False(processing.postProcessVolume.enabled);
            quality.Value = 3;
            quality.Apply();
            Assert.Equal(PostProcessLayer.Antialiasing.FastApproximateAntialiasing, processing.postProcessLayer.antialiasingMode);
            Play("hold zoomout", "frames 60");
            Assert.InRange(ambientOcclusion.intensity.value, 0f, 0.01f);
        }
        finally
        {
            quality.Value = 5;
            quality.Apply();
        }
        Assert.True(processing.postProcessVolume.enabled);
        // Above level 3, AO is back at full strength.
        Assert.True(ambientOcclusion.enabled.value);
        Assert.Equal(fullAO, ambientOcclusion.intensity.value);
        // Entering a menu turns the volume off whatever the quality level.
        BaseManager.SetIsInMenu(true);
        Assert.False(processing.postProcessVolume.enabled);
    }

    [Fact]
    public void DepthOfFieldFocusesOnTheMiddleOfTheView()
    {
        StartGame();
        var depthOfField = Profile.GetSetting<DepthOfField>();
        // From the near plane to where the view's centre meets the pivot's level, both from the camera.
        Play("frames 30");
        // At the default 22.5 back with a 0.3 near plane: focus (0.3 + 22.5) / 2 = 11.4, aperture
        // 0.1 × 22.2 = 2.22. Zoomed in, (0.01 + 15) / 2 ≈ 7.5; zoomed out, near 27.8 gives (27.8 +
        // 50) / 2 = 38.9 and aperture 2.22 again.
        Assert.True(depthOfField.enabled.value);
        Assert.Equal((0.3f + 22.5f) / 2, depthOfField.focusDistance.value, 1);
        Assert.Equal(0.1f * (22.5f - 0.3f), depthOfField.aperture.value, 1);
        Play("hold zoomin", "frames 60");
        Assert.Equal((0.01f + 15f) / 2, depthOfField.focusDistance.value, 1);
        // Zoomed out, the near plane moves out, and the focal range stays ordered.
        Play("release zoomin", "hold zoomout", "frames 60");
        Assert.Equal((27.8f + 50f) / 2, depthOfField.focusDistance.value, 1);
        Assert.Equal(0.1f * (50f - 27.8f), depthOfField.aperture.value, 1);
    }

    [Fact]
    public void PauseBlursTheViewAndTheHandDrawnLayersMoveToTheMainCamera()
    {
        StartGame();
        var handDrawn = scene.named["HandDrawnCamera"].GetComponent<Camera>();
        Play("press pause");
        Assert.True(Manager.blurEffect.enabled);
        Assert.False(handDrawn.enabled);
        // Paused, the main camera's culling mask is -1, every layer, and the hand-drawn camera is
        // off; unpaused, the main camera culls all layers but 9, ~(1 << 9), and the hand-drawn
        // camera is back on at its position.
        Assert.Equal(-1, Cam.cullingMask);
        Play("press pause");
        Assert.True(handDrawn.enabled);
        Assert.Equal(~(1 << 9), Cam.cullingMask);
        Assert.Equal(Cam.transform.position, handDrawn.transform.position);

        // With dontBlurDuringPause set, a pause leaves the blur effect off.
        Manager.dontBlurDuringPause = true;
        Play("press pause");
        Assert.False(Manager.blurEffect.enabled);
    }

    [Fact]
    public void UICameraWidensOnNarrowScreens()
    {
        StartScene();
        var ui = scene.named["UICamera"].GetComponent<Camera>();
        // Resolution option 0 is applied before a frame runs; the UI camera's orthographic size is
        // expected at 5 / 0.75 ≈ 6.667.
        SettingsWardrobe.Instance.ScreenResolution.Value = 0;
        SettingsWardrobe.Instance.ScreenResolution.Apply();
        Play("frames 1");
        Assert.Equal(5f / 0.75f, ui.orthographicSize, 3);
    }
}
