/*
 * Drives a scene through scripted input and checks how the goose's beak aims at, grabs, drags,
 * pecks and honks at props. The constructor subscribes three handlers to UntitledGooseAPI's static
 * prop events, and each appends a line naming the prop, and for grab and drop its holder, to
 * events, so a test can compare the exact order of those events. Each test starts the game, plays
 * input steps through Play, and asserts on goose and prop state and on CountLines counts of logged
 * text such as sound event names. Dispose removes the handlers before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using Xunit;

public class BeakTests : TestEngine, IDisposable
{
    readonly List<string> events = new List<string>();
    /// <summary>
    /// Each handler is kept in a field because removing an event handler needs the same delegate
    /// instance; a second lambda with the same body would not match and would leave the first one
    /// subscribed.
    /// </summary>
    readonly EventHandler<PropGrabEventArgs> grabbed;
    readonly EventHandler<PropDropEventArgs> dropped;
    readonly EventHandler<PropHonkInMouthEventArgs> honkedIn;

    public BeakTests()
    {
        UntitledGooseAPI.OnPropGrabEvent += grabbed = (s, e) => events.Add("grab " + ((Prop)s).name + " by " + e.holder.name);
        UntitledGooseAPI.OnPropDropEvent += dropped = (s, e) => events.Add("drop " + ((Prop)s).name + " by " + e.holder.name);
        UntitledGooseAPI.OnPropHonkInMouthEvent += honkedIn = (s, e) => events.Add("honk in " + ((Prop)s).name);
    }

    /// <summary>
    /// The class lists IDisposable itself, so this is the method the interface calls. The events
    /// are static, so a handler left subscribed would keep appending later tests' events to this
    /// instance's list.
    /// </summary>
    public new void Dispose()
    {
        UntitledGooseAPI.OnPropGrabEvent -= grabbed;
        UntitledGooseAPI.OnPropDropEvent -= dropped;
        UntitledGooseAPI.OnPropHonkInMouthEvent -= honkedIn;
        base.Dispose();
    }

    /// <summary>
    /// Approach scripts push the stick one way for a set number of frames, release it, then wait 30
    /// frames for the goose to stop: ToBell walks up (stick 0 1), ToCrate left and ToSwitch right.
    /// </summary>
    static readonly string[] ToBell = { "stick 0 1", "frames 15", "stick 0 0", "frames 30" };
    static readonly string[] ToCrate = { "stick -1 0", "frames 60", "stick 0 0", "frames 30" };
    static readonly string[] ToSwitch = { "stick 1 0", "frames 45", "stick 0 0", "frames 30" };
    Goose G => scene.goose;
    Prop Bell => scene.carryProp;
    /// <summary>
    /// Handle objects are named after their prop with a Handle suffix, so Handle("Bell") finds
    /// scene.named["BellHandle"].
    /// </summary>
    Transform Handle(string name) => scene.named[name + "Handle"].transform;

    /// <summary>
    /// Added to the switch in the peck test; each SetState call is recorded as "state by goose
    /// name", so two pecks give "1 by Goose" and then "0 by Goose".
    /// </summary>
    class SwitchEffect : MonoBehaviour, ISwitchEffect
    {
        public List<string> states = new List<string>();
        public void SetState(int state, SwitchUser switchUser) => states.Add(state + " by " + switchUser.goose.name);
    }

    [Fact]
    public void TheHeadAimsAtTheHandleInFrontAndTheMarkerShowsWhileInReach()
    {
        StartGame();
        Play(ToBell);
        Assert.Same(Handle("Bell").gameObject, G.isLookingAtItem);
        Assert.True(G.gooseBeak.inReach && G.aimIK.enabled);
        // The sound line carries the marker's position; one show is expected after the approach
        // and one hide after backing away for 30 frames.
        Assert.Equal(1, CountLines("[sound] event:/goose/target_show at (0.0, 0.7, 1.2)"));
        Play("stick 0 -1", "frames 30");
        Assert.Equal(1, CountLines("target_hide"));
        Assert.False(G.isHighlightingItem);
    }

    [Fact]
    public void GrabCarriesTheBellAndGrabAgainDropsIt()
    {
        StartGame();
        Play(ToBell);
        // The stick is held to the side for 30 frames while carrying, so the handle check below
        // shows the bell follows holdParent while the goose moves, not only at the moment of the
        // grab.
        Play("press grab", "stick 1 0", "frames 30");
        Assert.Same(Bell, G.holder.holding);
        Assert.True(Bell.rb.isKinematic);
        Assert.True((Handle("Bell").position - G.holdParent.position).magnitude < 0.01f);
        Assert.Equal(1, CountLines("event:/goose/beak"));
        Play("press grab");
        Assert.Null(G.holder.holding);
        Assert.False(Bell.rb.isKinematic);
        // After the drop the bell is back under the scene root, and its Rigidbody is non-kinematic
        // again, so the stub's physics step applies gravity to it.
        Assert.Same(scene.root.transform, Bell.transform.parent);
        Assert.Equal(new[] { "grab Bell by Goose", "drop Bell by Goose" }, events);
        Assert.Equal(new[] { 1, 1 }, new[] { CountLines("bell_grab"), CountLines("bell_release") });
    }

    [Fact]
    public void AHonkWithTheBellInTheBeakIsMuffled()
    {
        StartGame();
        Play(ToBell);
        Play("press grab", "press honk");
        Assert.Equal(1, CountLines("event:/goose/honk_muffled"));
        Assert.Equal(0, CountLines("event:/goose/honk at"));
        Assert.Contains("honk in Bell", events);
        Assert.True(G.gooseHonker.muffledHonkParticleSystem.isPlaying);
    }

    [Fact]
    public void TheCrateIsDraggedOnAJointAndLetGo()
    {
        StartGame();
        Play(ToCrate);
        // smoothTime is raised after the approach and before the grab, so the easing checked below
        // is slow enough to still read above 0.9 after 40 frames.
        G.gooseGround.smoothTime = 10;
        Play("press grab", "stick 1 0", "frames 40");
        Assert.True(G.dragger.active && scene.dragProp.propPhysics.isDragging);
        // The drag's start reset the goose's damping to 1, from where it eases slowly.
        Assert.True(G.gooseGround.AmountICanMoveDuringDrag() > 0.9f);
        Assert.NotNull(G.GetComponent<ConfigurableJoint>());
        // After 40 frames pulled rightward, the crate is expected right of x -2.2 and resting at
        // about y 0.3.
        var crate = scene.dragProp.transform.position;
        Assert.True(crate.x > -2.2f && Mathf.Abs(crate.y - 0.3f) < 0.1f);
        // Pulling the crate along strains the goose, and its strain emote shows.
        Assert.True(G.dragger.isStrained && G.GetComponent<GooseFeelings>().draggingEmoter.active);
        Play("stick 0 0", "press grab");
        Assert.False(G.dragger.active || scene.dragProp.propPhysics.isDragging);
        Assert.Null(G.GetComponent<ConfigurableJoint>());
        Assert.Equal(new[] { 1, 1 }, new[] { CountLines("crate_grab"), CountLines("crate_release") });
    }

    [Fact]
    public void DraggingWithTheStickTowardTheCrateBendsThePathAroundIt()
    {
        StartGame();
        Play(ToCrate);
        // The z before the grab is the reference; the stick has no z component, so a change of
        // more than 0.05 in 20 frames shows the path bends around the crate.
        float z = G.transform.position.z;
        Play("press grab", "stick -1 0", "frames 20");
        Assert.True(Mathf.Abs(G.transform.position.z - z) > 0.05f);
    }

    [Fact]
    public void WhileDraggingTheBeakPointsAtTheHandleAndAfterTheDropTheHeadIsStraight()
    {
        StartGame();
        Play(ToCrate);
        Play("press grab", "stick 1 0", "frames 30");
        // Compares two directions, head to holdParent and IK target to the crate's handle; under 1
        // degree apart means the beak points along the line to the handle.
        Assert.True(Vector3.Angle(G.holdParent.position - G.head.position, Handle("Crate").position - G.fabrik.solver.IKPosition) < 1);
        Play("stick 0 0", "press grab", "frames 30");
        // After the drop and 30 frames, holdParent is level with the head to three decimal places.
        Assert.Equal(G.head.position.y, G.holdParent.position.y, 3);
    }

    [Fact]
    public void APeckStepsTheSwitchAndTellsItsEffects()
    {
        StartGame();
        // The effect is added before the approach, so it is on the switch when the goose pecks it.
        var effect = scene.peckSwitch.gameObject.AddComponent<SwitchEffect>();
        Play(ToSwitch);
        // Two grab presses are two pecks; each plays the beak sound, hence the count of 2.
        Play("press grab", "press grab");
        Assert.Equal(new[] { "1 by Goose", "0 by Goose" }, effect.states);
        Assert.Equal(2, CountLines("event:/goose/beak"));
    }

    [Fact]
    public void APersonInHearingRangeHearsTheHonk()
    {
        StartGame();
        Play("press honk");
        // The first honk is from the start position, out of the gardener's hearing; after walking
        // up for 40 frames the second is heard. Both are plain honks, so honk at is counted twice.
        Assert.Equal(0, CountLines("heard the goose"));
        Play("stick 0 1", "frames 40", "stick 0 0", "press honk");
        Assert.Equal(1, CountLines("Gardener heard the goose honk"));
        Assert.Equal(2, CountLines("event:/goose/honk at"));
    }

    [Fact]
    public void InTheHallTheHonkIsTheHalls()
    {
        StartGame();
        // 150 frames to the left end in the hall, where the hall's honk replaces the plain one.
        Play("stick -1 0", "frames 150", "press honk");
        Assert.Equal(1, CountLines("event:/goose/honk_hall"));
        Assert.Equal(0, CountLines("event:/goose/honk at"));
    }

    [Fact]
    public void TakingThePropAPersonHoldsShocksThem()
    {
        StartGame();
        // The gardener picks up the bell through its handle before the goose is placed beside them
        // at (6.3, 0, 5.6); two frames pass before the grab. The events show the gardener's grab
        // and drop before the goose's grab.
        scene.person.holder.PickUp(Handle("Bell").GetComponent<BeakHandle>());
        G.transform.position = new Vector3(6.3f, 0, 5.6f);
        Play("frames 2", "press grab");
        Assert.Same(G.holder, Bell.heldBy);
        Assert.Null(scene.person.holder.holding);
        Assert.Same(Bell, scene.person.decides.lastTheftShock);
        Assert.Equal(new[] { "grab Bell by Gardener", "drop Bell by Gardener", "grab Bell by Goose" }, events);
    }

    [Fact]
    public void GrabReleaseAndHonkRumbleThePadAndTheHonkFlashesItsLightBar()
    {
        StartGame();
        Play("pad in");
        // pad in connects a joystick, fetched as player 0's first. A grab sets both motors to 0.3
        // and a honk to 0.5 and 0.2; the light bar is orange on the honk and white again 30 frames
        // later.
        var pad = ReInput.players.GetPlayer(0).controllers.Joysticks[0];
        Play(ToBell);
        Play("press grab");
        Assert.Equal(new[] { 0.3f, 0.3f }, new[] { pad.GetVibration(0), pad.GetVibration(1) });
        Play("press honk");
        Assert.Equal(new[] { 0.5f, 0.2f }, new[] { pad.GetVibration(0), pad.GetVibration(1) });
        Assert.Equal(LightBarColor.LightBarOrange, PS4LightBar.colors[pad.id]);
        Play("frames 30");
        Assert.Equal(LightBarColor.LightBarWhite, PS4LightBar.colors[pad.id]);
        // With the Vibration setting at 1, the drop below leaves the motors at the honk's 0.5 and
        // 0.2, so no release rumble is set.
        SettingsWardrobe.Instance.Vibration.Value = 1;
        Play("press grab");
        Assert.Null(G.holder.holding);
        Assert.Equal(new[] { 0.5f, 0.2f }, new[] { pad.GetVibration(0), pad.GetVibration(1) });
    }

    // The rules under the jobs.

    [Fact]
    public void AHandleBelowTheHoldPointsReachIsLookedAtButNotTaken()
    {
        StartGame();
        // The bell is put low at y 0.1 and made kinematic, so the stub Rigidbody's step neither
        // adds gravity nor moves it; the goose still looks at its handle, but the grab takes
        // nothing and no beak sound plays.
        Bell.transform.position = new Vector3(0, 0.1f, 1.2f);
        Bell.rb.isKinematic = true;
        Play(ToBell);
        Play("press grab");
        Assert.Same(Handle("Bell").gameObject, G.isLookingAtItem);
        Assert.Null(G.holder.holding);
        Assert.Equal(0, CountLines("event:/goose/beak"));
    }

    [Fact]
    public void WithDropOnButtonUpLettingGoDropsAndAPropWithNoCollidersDropsCleanly()
    {
        StartGame();
        // dropOnButtonUp ties the hold to the button: holding grab takes the bell, releasing drops
        // it. The bell's box collider is destroyed first, and no logged line may contain
        // Exception.
        G.dropOnButtonUp = true;
        Play(ToBell);
        UnityEngine.Object.DestroyImmediate(Bell.GetComponent<BoxCollider>());
        Play("hold grab", "frames 2");
        Assert.Same(Bell, G.holder.holding);
        Play("release grab", "frames 2");
        Assert.Null(G.holder.holding);
        Assert.Equal(0, CountLines("Exception"));
    }

    [Fact]
    public void APropTakenOffAPersonsBoltShocksThemWhenNextSeen()
    {
        StartGame();
        var belt = new GameObject("Belt");
        // With worldPositionStays false the belt keeps its local values under the person; it is
        // then moved to the bell's world position before the bell is pinned to its Bolt.
        belt.transform.SetParent(scene.person.transform, false);
        belt.transform.position = Bell.transform.position;
        Bell.PinTo(belt.AddComponent<Bolt>());
        Play(ToBell);
        Play("press grab");
        // Taking the bell clears its pin and adds it to the gardener's shockWhenNextSeen rather
        // than shocking them at once.
        Assert.Null(Bell.isPinnedTo);
        Assert.Contains(Bell, scene.person.decides.shockWhenNextSeen);
    }

    [Fact]
    public void APropsOwnHonkPlaysUnlessItsHandleForcesTheMuffledOne()
    {
        StartGame();
        // Three honks with the bell held: the first plays the custom sound, the second, with
        // forceNormalHonk set, the muffled honk, and the third, with honks muted, adds no ring, so
        // the custom sound is counted once in all.
        Bell.propSounds.hasCustomHonkSound = true;
        Bell.propSounds.customHonkSound = "event:/props/bell_ring";
        Play(ToBell);
        Play("press grab", "press honk");
        Handle("Bell").GetComponent<BeakHandle>().forceNormalHonk = true;
        Play("press honk");
        Assert.Equal(1, CountLines("event:/props/bell_ring"));
        Assert.Equal(1, CountLines("event:/goose/honk_muffled"));
        // Muted honks mute the prop's own honk too.
        Handle("Bell").GetComponent<BeakHandle>().forceNormalHonk = false;
        GameSettings.currentSettings.muteHonks = true;
        Play("press honk");
        Assert.Equal(1, CountLines("event:/props/bell_ring"));
    }

    [Fact]
    public void AHonkBlockingWallStopsTheHonkReachingAPersonInRange()
    {
        StartGame();
        // A thin box on the HonkBlocking layer at (3, 1, 4), 4 wide, 3 tall and 0.2 deep; the same
        // walk and honk that the hearing test expects to be heard now reaches nobody.
        var wall = new GameObject("Wall", typeof(BoxCollider)) { layer = LayerMask.NameToLayer("HonkBlocking") };
        wall.transform.position = new Vector3(3, 1, 4);
        wall.GetComponent<BoxCollider>().size = new Vector3(4, 3, 0.2f);
        Play("stick 0 1", "frames 40", "stick 0 0", "press honk");
        Assert.Equal(0, CountLines("heard the goose"));
    }
}
