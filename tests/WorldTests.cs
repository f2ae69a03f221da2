/*
 * Drives the game with scripted stick, button and frame steps, then checks props, zones, switches
 * and people through the scene state and through the static mod events of UntitledGooseAPI. The
 * constructor subscribes handlers that record each event as a sender name plus event type, and
 * Dispose removes them before the base cleanup. Helpers look up named scene objects, count
 * recorded events and move props directly. Every test calls StartGame before it plays any steps.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WorldTests : TestEngine
{
    /// <summary>
    /// Recorded events in order of arrival, such as "Ball PropThrow", which Mod counts by exact
    /// match.
    /// </summary>
    readonly List<string> mod = new List<string>();

    public WorldTests()
    {
        // xUnit creates a new instance for each test, so these subscriptions cover one test's run.
        UntitledGooseAPI.OnPropThrowEvent += Log;
        UntitledGooseAPI.OnPropImpactEvent += Log;
        UntitledGooseAPI.OnPropPinEvent += Log;
        UntitledGooseAPI.OnPropUnpinEvent += Log;
        UntitledGooseAPI.OnPersonStartEvent += Log;
        // This event stores where the prop was instead of adding a line.
        UntitledGooseAPI.OnPropVanishExpectedEvent += Vanish;
    }

    public override void Dispose()
    {
        // The events are reached through the type, so they are static; without this removal,
        // earlier instances would stay subscribed and keep receiving events.
        UntitledGooseAPI.OnPropThrowEvent -= Log;
        UntitledGooseAPI.OnPropImpactEvent -= Log;
        UntitledGooseAPI.OnPropPinEvent -= Log;
        UntitledGooseAPI.OnPropUnpinEvent -= Log;
        UntitledGooseAPI.OnPersonStartEvent -= Log;
        UntitledGooseAPI.OnPropVanishExpectedEvent -= Vanish;
        base.Dispose();
    }

    /// <summary>
    /// The line is built from the sender's name and the event-args type with "EventArgs" removed.
    /// For example, a sender named Ball with PropThrowEventArgs gives "Ball PropThrow". The cast
    /// fails for a sender that is not a UnityEngine.Object.
    /// </summary>
    void Log<T>(object sender, T e) => mod.Add(((Object)sender).name + " " + typeof(T).Name.Replace("EventArgs", ""));
    Vector3 vanishedAt;
    /// <summary>
    /// Only the latest vanish position is kept.
    /// </summary>
    void Vanish(object sender, System.EventArgs e) => vanishedAt = ((Prop)sender).transform.position;
    int Mod(string line) => mod.FindAll(m => m == line).Count;
    /// <summary>
    /// A missing name throws on the dictionary lookup, while a missing component yields null.
    /// </summary>
    T Get<T>(string name) where T : Component => scene.named[name].GetComponent<T>();
    /// <summary>
    /// The prop is put down first, then placed at the named object's position, which skips the walk
    /// there.
    /// </summary>
    Prop Put(string prop, string at) { var p = Get<Prop>(prop); p.PutDown(); p.transform.position = scene.named[at].transform.position; return p; }

    // The jobs, played.

    static readonly string[] GrabBall = { "stick 1 0", "frames 75", "stick 0 0", "frames 30", "press grab" };

    [Fact]
    public void ChuteThrowsTheBallOnceItsSwitchIsPeckedAndTheEdgeSendsItBackTellingMods()
    {
        StartGame();
        Play(GrabBall);
        Play("stick 1 0", "frames 40", "stick 0 0", "frames 20", "press grab", "frames 20");
        // Carrying the ball to the chute and dropping it gives no throw yet; the throw comes only
        // after the next walk and peck.
        Assert.Equal(0, Mod("Ball PropThrow"));
        Play("stick 0 1", "frames 20", "stick 0 0", "frames 30", "press grab", "frames 60");
        // The single throw must produce two impacts, while the sound check below expects one
        // ball_hit line.
        Assert.Equal(new[] { 1, 2 }, new[] { Mod("Ball PropThrow"), Mod("Ball PropImpact") });
        Assert.Equal(1, CountLines("[sound] event:/props/ball_hit at (10.4"));
        Assert.InRange(vanishedAt.x, 10, 11);
        // After vanishing near x 10–11, the ball is expected back at this fixed point with zero
        // velocity.
        Assert.Equal(new Vector3(3.64f, 0.6f, 0), Get<Prop>("Ball").transform.position);
        Assert.Equal(Vector3.zero, Get<Prop>("Ball").rb.velocity);
    }

    [Fact]
    public void BallCarriedIntoTheShedIsListedThereAndAdoptedByTheGardener()
    {
        StartGame();
        Play(GrabBall);
        Play("stick 0 -1", "frames 40");
        var ball = Get<Prop>("Ball");
        // The shed must list exactly the ball, and the gardener must adopt it with ShedHook as its
        // switcheroo home.
        Assert.Equal(new[] { ball }, Get<PropZone>("Shed").props);
        Assert.True(Get<PropZone>("Shed").HasPropOfGroup(PropGroup.toy));
        Assert.Equal(1, CountLines("Gardener now knows Ball"));
        Assert.Same(Get<PropHome>("ShedHook"), scene.person.knows.GetKnowsProp(ball).tidyDecisions.switcherooHome);
    }

    [Fact]
    public void BallDroppedAtThePicnicAwardsItsSubGoalWhichLeavingRevokesAndTheHuntCompletesOnce()
    {
        StartGame();
        int complete = 0;
        // Counts how many times picnicComplete fires, so that the later checks can show it fires
        // once.
        SwitchEventManager.AddListener("picnicComplete", () => complete++);
        Play(GrabBall);
        Play("stick -1 0", "frames 240", "stick 0 1", "frames 150", "stick 0 0", "frames 20");
        // Standing at the picnic while still holding the ball awards nothing; only the drop does.
        Assert.Equal(0, CountLines("awardSubGoal-ballAtPicnic"));
        Play("press grab");
        Assert.Equal(1, CountLines("awarding: awardSubGoal-ballAtPicnic"));
        // Moving the ball away must revoke the sub-goal.
        Put("Ball", "Shed");
        Play("frames 2");
        Assert.Equal(1, CountLines("awarding: unawardSubGoal-ballAtPicnic"));
        Put("Ball", "Picnic");
        Put("Hat", "Picnic");
        Play("frames 2");
        Assert.Equal(1, complete);
        // Once the hunt has completed, moving the hat off does not revoke it, and the count stays
        // at 1.
        Put("Hat", "Shed");
        Play("frames 2");
        Assert.Equal(0, CountLines("unawardSubGoal-hatAtPicnic"));
        Assert.Equal(1, complete);
    }

    [Fact]
    public void TakingTheGardenersHatUnpinsItHidesItsMeshAndSwapsHisHats()
    {
        StartGame();
        // At the start, StrawHat is pinned to HatRack and HatShelf is disabled.
        Assert.Same(Get<PropHome>("HatRack"), Get<Prop>("StrawHat").isPinnedTo);
        Assert.False(Get<PropHome>("HatShelf").enabled);
        Assert.True(scene.named["HeadHatMesh"].activeSelf);
        Play("stick 0 1", "frames 150", "stick 1 0", "frames 125", "stick 0 0", "frames 30", "press grab");
        // The single grab must produce one pin for each of the two hats and one unpin of Hat.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Mod("Hat PropPin"), Mod("StrawHat PropPin"), Mod("Hat PropUnpin") });
        Assert.Same(Get<Prop>("Hat"), scene.goose.holder.holding);
        Assert.False(scene.named["HeadHatMesh"].activeSelf);
        Assert.False(scene.named["HatJob"].activeSelf);
        // The gardener now keeps StrawHat at HatOnHead, which is the swap in the test name.
        Assert.Same(Get<PropHome>("HatOnHead"), scene.person.knows.GetKnowsProp(Get<Prop>("StrawHat")).home);
    }

    [Fact]
    public void DoorPointsEachPersonToTheirSwitchAndCancelsWhileTheSwitchIsOn()
    {
        StartGame();
        var door = Get<DoorPointer>("GardenDoor");
        // The gardener maps to his own latch, while the boy falls back to the scene's switch.
        Assert.Same(Get<PeckSwitch>("GardenerLatch"), door.GetPeckSwitch(Folk.gardener));
        Assert.Same(scene.peckSwitch, door.GetPeckSwitch(Folk.boy));
        Assert.False(door.shouldCancel);
        Play("stick 1 0", "frames 45", "stick 0 0", "frames 30", "press grab");
        Assert.True(door.shouldCancel);
    }

    [Fact]
    public void PersonStartsKnownByNameAndTellsMods()
    {
        StartGame();
        Assert.Equal(1, Mod("Gardener PersonStart"));
        Assert.Same(scene.person, GameCollections.GetFolk(Folk.gardener));
        // No boy is in the scene, so the lookup gives null.
        Assert.Null(GameCollections.GetFolk(Folk.boy));
        Assert.Same(Get<Job>("HatJob"), GameCollections.GetRegisteredObject<Job>("HatJob"));
        // A lookup under an unregistered name returns null and logs one line, as checked next.
        Assert.Null(GameCollections.GetRegisteredObject<Job>("Hat"));
        Assert.Equal(1, CountLines("no Job is registered as Hat"));
    }

    [Fact]
    public void GooseInTheVegetablesMeetsTheirOwnerAndHidesInTheBush()
    {
        StartGame();
        var zone = scene.shooZone;
        var bush = Get<HidingPlace>("Bush");
        // 200 frames to the right brings the goose into the vegetable zone, but not yet into
        // hiding; 50 more frames are needed for that.
        Play("stick 1 0", "frames 200");
        Assert.Contains(zone, scene.goose.shooZones);
        Assert.Equal(new[] { scene.person }, zone.brains);
        Assert.Same(Get<Job>("CowerJob"), zone.cowerJob.job);
        Assert.False(zone.GooseIsHiding(scene.goose));
        Play("frames 50");
        Assert.True(zone.GooseIsHiding(scene.goose));
        Assert.Contains(bush, GameCollections.Instance.allHidingPlaces);
        Assert.Same(Get<Job>("SearchJob"), bush.jobReference.job);
        Play("stick -1 0", "frames 200");
        // Walking back out must empty the goose's zone list.
        Assert.Empty(scene.goose.shooZones);
    }

    // Rules the jobs rest on.

    [Fact]
    public void AZoneListsEachColliderButAddsAndRemovesAPropOnce()
    {
        StartGame();
        var shed = Get<PropZone>("Shed");
        int added = 0, removed = 0;
        shed.onAddProp += p => added++;
        shed.onRemoveProp += p => removed++;
        // A second collider on the ball makes the zone list it twice, while the add and remove
        // callbacks still fire once each.
        Get<Prop>("Ball").gameObject.AddComponent<SphereCollider>().radius = 0.2f;
        Put("Ball", "Shed");
        Play("frames 2");
        Assert.Equal(2, shed.props.Count);
        Put("Ball", "Goose");
        Play("frames 2");
        Assert.Equal(new[] { 1, 1 }, new[] { added, removed });
        Assert.False(shed.HasPropOfGroup(PropGroup.toy));
    }

    [Fact]
    public void ChuteShowsReadyOnlyWithAPropAndFallsBackOnAPropThatStays()
    {
        StartGame();
        var chute = Get<PropLaunchZone>("Chute");
        var door = Get<Animator>("ChuteDoor");
        // At a launch speed of 0 the first throw leaves the ball in the chute, which sets up the
        // fallback path.
        chute.propLauncher.launchSpeed = 0;
        scene.peckSwitch.state = 1;
        Play("frames 2");
        // With the switch on but the chute empty, the door does not show ready.
        Assert.False(door.GetBool("shouldThrow"));
        Put("Ball", "Chute");
        Play("frames 2");
        Assert.True(door.GetBool("shouldThrow"));
        // The launch switch is pecked from code, with a null pecker and -1.
        Get<PeckSwitch>("LaunchSwitch").Peck(null, -1);
        Play("frames 5");
        Assert.Equal(1, Mod("Ball PropThrow"));
        Play("frames 50");
        // The ball stayed, so a second throw follows, and its x velocity must be 8 to three
        // decimals.
        Assert.Equal(2, Mod("Ball PropThrow"));
        Assert.Equal(8, Get<Prop>("Ball").rb.velocity.x, 3);
        Play("frames 20");
        // Twenty frames later the chute no longer allows a launch.
        Assert.False(chute.allowedToLaunch);
    }

    [Fact]
    public void ShedAdoptsOnlyPropsOfItsHomesGroup()
    {
        StartGame();
        Put("StrawHat", "Shed");
        Put("Crate", "Shed");
        Play("frames 2");
        // StrawHat is not in the shed home's group, so it gets no switcheroo home, and the drag
        // prop stays unknown.
        Assert.Null(scene.person.knows.GetKnowsProp(Get<Prop>("StrawHat")).tidyDecisions.switcherooHome);
        Assert.Null(scene.person.knows.GetKnowsProp(scene.dragProp));
    }

    [Fact]
    public void ASlotWhoseSaveHoldsTheFlagStartsWithTheOtherHomeOnAndTheHatPinnedThere()
    {
        StartGame();
        SwitchEventManager.TriggerEvent("goalCabbage");
        // After the goal event, these pause-menu presses restart the slot, and its state is then
        // checked.
        Play("press pause", "press down", "press down", "press confirm", "press left", "press confirm", "frames 30",
            "press confirm", "press confirm", "frames 2");
        Assert.Same(Get<PropHome>("HatShelf"), Get<Prop>("StrawHat").isPinnedTo);
        Assert.False(Get<PropHome>("HatRack").enabled);
    }

    [Fact]
    public void ImpactSoundsOnlyAtSpeed()
    {
        StartGame();
        var ball = Get<Prop>("Ball");
        // Both runs start from the same point. At 0.5 no impact is expected, and at 3 exactly one
        // impact and one sound are expected.
        foreach (var speed in new[] { 0.5f, 3f })
        {
            ball.transform.position = new Vector3(1.3f, 0.6f, 0);
            ball.rb.velocity = Vector3.right * speed;
            Play("frames 20");
        }
        Assert.Equal(1, Mod("Ball PropImpact"));
        Assert.Equal(1, CountLines("event:/props/ball_hit"));
    }

    [Fact]
    public void GardenerWaitsUntilHeKnowsBothHatsThenSwapsOnce()
    {
        StartGame();
        var cap = Get<Prop>("Bell");
        // Bell is registered under the name "Cap", so the added Gardener can find it as its first
        // hat.
        GameCollections.RegisterObject("Cap", cap);
        var hats = scene.person.gameObject.AddComponent<Gardener>();
        hats.firstHatName = "Cap";
        hats.secondHatName = "StrawHat";
        hats.firstHatPinName = "HatRack";
        hats.secondHatHeadPinName = "HatOnHead";
        hats.hatJobName = "CowerJob";
        Play("frames 3");
        // With only one hat known, the first frames must pass without the component logging an
        // exception.
        Assert.Equal(0, CountLines("Exception in Gardener"));
        // Adopting the cap and homing it at HatOnHead lets the gardener know both hats, which
        // triggers the single swap.
        scene.person.knows.knowsManager.AdoptPropIfNeeded(cap).ChangeHome(Get<PropHome>("HatOnHead"));
        Play("frames 2");
        Assert.True(hats.hatsSwapped && !scene.named["CowerJob"].activeSelf);
        // The swap moves the cap's home to HatRack and deactivates the configured job.
        Assert.Same(Get<PropHome>("HatRack"), scene.person.knows.GetKnowsProp(cap).home);
    }
}
