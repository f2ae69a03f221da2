/*
 * Walks the goose through the scene with stick, hold and press commands. Each test checks
 * position, state, animator parameters, logged sounds and mod events. Most checks depend on frame
 * counts matched to the scene layout: the pond lies toward negative z, the gate and the gardener's
 * zone toward positive x, and the world edge beyond x 50. Mod event handlers added by a test are
 * removed in finally before asserting.
 */
using System;
using UnityEngine;
using Xunit;

public class MovementTests : TestEngine
{
    Goose G => scene.goose;
    Vector3 At => scene.goose.transform.position;

    [Fact]
    public void StickWalksTheGooseRightOfTheCameraAtWalkingSpeedAndItStopsWhenLetGo()
    {
        StartGame();
        // Fifty frames with the stick right carry the goose past x 1.2 with z near zero, facing
        // world right.
        Play("stick 1 0", "frames 50");
        Assert.True(At.x > 1.2f && Mathf.Abs(At.z) < 0.3f);
        Assert.True(Vector3.Angle(G.transform.forward, Vector3.right) < 1);
        // Walking speed settles at 2, and letting go brings it to 0 within five frames.
        Assert.Equal(2, G.mover.currentSpeed, 3);
        Play("stick 0 0", "frames 5");
        Assert.Equal(0, G.mover.currentSpeed, 3);
    }

    [Fact]
    public void HoldingRunRunsFasterUntilLetGo()
    {
        StartGame();
        Play("stick 0 1", "hold run", "frames 60");
        Assert.True(G.isRunning);
        // Running doubles the walking speed to 4, and runningness reaches 1.
        Assert.Equal(4, G.mover.currentSpeed, 3);
        Assert.Equal(1, CountLines("run_start"));
        Assert.Equal(1, G.gooseEngine.GetFloat(GooseAnimationParameters.runningness), 2);
        Play("release run", "frames 30");
        Assert.Same(G.normalState, G.currentState);
        // After release the goose is back in the normal state and runningness falls to 0.
        Assert.Equal(0, G.gooseEngine.GetFloat(GooseAnimationParameters.runningness), 2);
    }

    [Fact]
    public void HoldingBendSneaksWithNeckSounds()
    {
        StartGame();
        Play("hold bend", "frames 20");
        Assert.True(G.isSneaking);
        Assert.Equal(1, CountLines("neck_down"));
        Play("release bend", "frames 20");
        Assert.False(G.isSneaking);
        Assert.Equal(1, CountLines("neck_up"));
    }

    [Fact]
    public void HoldingFlapOpensTheWingsAndTheFlapLayers()
    {
        StartGame();
        Play("hold flap", "frames 30");
        Assert.True(G.gooseWings.isFlapping);
        // While flapping, the flap layer weight is 1. After release, the drag-flap layer weight is
        // 0.
        Assert.Equal(1, G.gooseEngine.GetLayerWeight(G.gooseEngine.GetLayerIndex(GooseWings.flapLayerName)), 3);
        Play("release flap", "frames 30");
        Assert.False(G.gooseWings.isFlapping);
        Assert.Equal(0, G.gooseEngine.GetLayerWeight(G.gooseEngine.GetLayerIndex(GooseWings.dragFlapLayerName)), 3);
    }

    [Fact]
    public void APoseSpotPullsTheGooseInAndAFirmFlickLeaves()
    {
        StartGame();
        // A hundred and sixty frames back-left reach the pose spot, and ten still frames let it
        // pull the goose to within 0.02 of it.
        Play("stick -1 -1", "frames 160", "stick 0 0", "frames 10");
        Assert.Same(G.poseState, G.currentState);
        Assert.True((At - scene.named["PoseSpot"].transform.position).magnitude < 0.02f);
        Assert.True(G.gooseEngine.GetBool("IsPosing"));
        Assert.False(G.mover.IsFalling());
        // A firm forward push leaves the pose for the normal state.
        Play("stick 0 1", "frames 10");
        Assert.Same(G.normalState, G.currentState);
        Assert.False(G.gooseEngine.GetBool("IsPosing"));
    }

    [Fact]
    public void ThePondHoldsTheGooseAfloatAndSplashesAndTellsModsOnce()
    {
        int told = 0;
        // Only events for this goose are counted.
        EventHandler<GooseEnteredWaterEventArgs> count = (s, e) => told += e.goose == G ? 1 : 0;
        UntitledGooseAPI.OnGooseEnteredWaterEvent += count;
        try
        {
            StartGame();
            Play("stick 0 -1", "frames 200", "stick 0 0", "frames 20");
        }
        finally { UntitledGooseAPI.OnGooseEnteredWaterEvent -= count; }
        Assert.True(G.isSwimming);
        // Afloat, the goose settles at a y of -0.52.
        Assert.Equal(-0.52f, At.y, 2);
        Assert.Equal(1, CountLines("fall_in_water"));
        Assert.Equal(1, told);
    }

    [Fact]
    public void WalkingOutOfThePondUpItsBankBringsTheGooseBackOntoTheGround()
    {
        StartGame();
        // Three hundred and twenty frames back cross the pond and climb the bank beyond z -11,
        // back at ground height.
        Play("stick 0 -1", "frames 320");
        Assert.True(At.z < -11 && !G.isSwimming);
        Assert.Equal(0, At.y, 2);
    }

    [Fact]
    public void RunningOffTheEdgeOfTheWorldTheGooseFallsAndIsPutBackAtItsStart()
    {
        StartGame();
        // Running right for 660 frames passes x 50, and the goose falls below y -2. A hundred and
        // fifty more frames put it back at the origin.
        Play("hold run", "stick 1 0", "frames 660", "stick 0 0", "release run", "frames 20");
        Assert.True(At.x > 50 && At.y < -2);
        Play("frames 150");
        Assert.True(At == Vector3.zero);
    }

    [Fact]
    public void AfterADragAndADropTheGooseWalksOnOnTheGround()
    {
        StartGame();
        // Grabs at the left, drags right, drops, then walks forward. y must end at 0, so the goose
        // is back on the ground.
        Play("stick -1 0", "frames 60", "stick 0 0", "frames 30", "press grab", "stick 1 0", "frames 40", "stick 0 0", "press grab");
        Play("stick 0 1", "frames 250");
        Assert.Equal(0, At.y, 2);
    }

    [Fact]
    public void DroppingIntoThePondFiresTheFlap()
    {
        StartGame();
        Play("stick 0 -1", "frames 120");
        // The justShooed trigger is not set at 120 frames but is set by 180, once the goose drops
        // into the pond.
        Assert.False(G.gooseEngine.IsTriggerSet(GooseAnimationParameters.justShooed));
        Play("frames 60");
        Assert.True(G.gooseEngine.IsTriggerSet(GooseAnimationParameters.justShooed));
    }

    [Fact]
    public void TheGateShoosTheGooseBackAgainstTheStickAndTellsMods()
    {
        object shooer = "none";
        EventHandler<GooseShooedEventArgs> seen = (s, e) => shooer = e.shooer;
        UntitledGooseAPI.OnGooseShooedEvent += seen;
        try
        {
            StartGame();
            // Diagonal then rightward movement brings the goose to the gate. Over the next 20
            // frames, with the stick still right, it is pushed back by more than 0.8.
            Play("stick 1 -1", "frames 140", "stick 1 0", "frames 84");
            float entered = At.x;
            Play("frames 20");
            Assert.True(At.x < entered - 0.8f);
        }
        finally { UntitledGooseAPI.OnGooseShooedEvent -= seen; }
        // shooer starts as a string so that a null here shows the event did fire, with no shooer.
        Assert.Null(shooer);
        Assert.Equal(1, CountLines("goose/shooed"));
    }

    [Fact]
    public void TheGardenersZoneRegistersOnTheGooseWhileItIsInside()
    {
        StartGame();
        Play("stick 1 0", "frames 170");
        // The zone is listed on the goose only while the goose is inside, and disabling the zone
        // removes it at once.
        Assert.Equal(new[] { scene.shooZone }, G.shooZones);
        Assert.Equal(new[] { scene.person }, scene.shooZone.brains);
        Play("stick -1 0", "frames 60");
        Assert.Empty(G.shooZones);
        Play("stick 1 0", "frames 60");
        Assert.Single(G.shooZones);
        scene.shooZone.enabled = false;
        Assert.Empty(G.shooZones);
    }

    [Fact]
    public void TheGooseGlancesAtTheFlowerAndPublishesItsPosition()
    {
        StartGame();
        Play("stick 0 -1", "frames 80");
        Assert.Same(scene.named["Flower"], G.isLookingAtItem);
        // The global GoosePos shader vector matches the goose position.
        Assert.Equal((Vector4)At, Shader.GetGlobalVector("GoosePos"));
    }

    [Fact]
    public void AfterTheIkTheFeetStepUpOntoTheKerbAndOffItComeDownAgain()
    {
        StartGame();
        Play("stick 0 -1", "frames 60");
        // After 60 frames the left foot and the body are both at kerb height 0.05. Thirty more
        // frames bring both back to 0.
        Assert.Equal(0.05f, scene.named["FootL"].transform.position.y, 3);
        Assert.Equal(0.05f, At.y, 3);
        Play("frames 30");
        Assert.Equal(0, scene.named["FootL"].transform.position.y, 3);
        Assert.Equal(0, At.y, 3);
    }

    [Fact]
    public void WithTheToggleSettingsAPressLatchesRunBendAndFlapAndSneakingIsOnlyAtAWalk()
    {
        // The toggles are set before StartGame so that the goose starts with them on.
        foreach (var key in new[] { "SETTING_RUN_TOGGLE", "SETTING_BEND_TOGGLE", "SETTING_WINGS_TOGGLE" }) PlayerPrefs.SetInt(key, 1);
        StartGame();
        Play("press run", "press bend", "press flap", "frames 20");
        Assert.True(G.isRunning && G.gooseWings.isFlapping && G.gooseNeck.headBobAmount > 0.9f);
        Assert.False(G.isSneaking);
        // Pressing run again unlatches it, and with bend still latched the goose now sneaks, since
        // sneaking needs a walk.
        Play("press run", "frames 2");
        Assert.True(G.isSneaking);
        Play("press bend", "press flap", "frames 20");
        // A second press of bend and flap unlatches them, leaving nothing active.
        Assert.False(G.isRunning || G.isSneaking || G.gooseWings.isFlapping);
    }

    [Fact]
    public void TheWaterLiftsASunkGooseNoFasterThanTheUpwardCap()
    {
        StartGame();
        // Placed 1.5 under at z -8. In ten frames the water may lift it only to between -1.45 and
        // -1.1.
        G.transform.position = new Vector3(0, -1.5f, -8);
        Play("frames 10");
        Assert.InRange(At.y, -1.45f, -1.1f);
    }

    [Fact]
    public void TheGooseWakesWithAHonkAndAgainOnEachEnableWithoutStartingOver()
    {
        StartGame();
        Assert.Equal(0, CountLines("Exception"));
        Assert.Equal(1, CountLines("honk_start"));
        var mover = G.mover;
        var scale = G.transform.localScale;
        // bigGoseScalar is changed before re-enabling. The unchanged scale afterwards shows that
        // the re-enable does not apply scaling again.
        G.bigGoseScalar = 2;
        G.enabled = false;
        G.enabled = true;
        Play("frames 2");
        // Re-enabling logs a second honk_start while keeping the same mover.
        Assert.Equal(2, CountLines("honk_start"));
        Assert.Same(mover, G.mover);
        Assert.Equal(scale, G.transform.localScale);
    }
}
