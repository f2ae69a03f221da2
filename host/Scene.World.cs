using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Props and people in the world: the gardener's two hats (one on his head, one on a rack that a
/// saved flag can move to a shelf) and the jobs he does, a ball, a chute that throws props at the
/// edge of the world once its switch is pecked, a shed where the gardener adopts toys, a picnic
/// hunt for a hat and the ball, a bush to hide in by the vegetables, and a garden door.
/// </summary>
public partial class Scene
{
    partial void AddWorld()
    {
        var gardener = person.gameObject;
        var jobs = new[] { "HatJob", "CowerJob", "SearchJob" };
        foreach (var job in jobs)
        {
            GameCollections.RegisterObject(job, Add<Job>(job, gardener));
        }
        var hat = MakeProp("Hat", new Vector3(5.4f, 0.6f, 6), false);
        var strawHat = MakeProp("StrawHat", new Vector3(4, 0.6f, 7.5f), false);
        hat.propGroup = strawHat.propGroup = PropGroup.hat;
        var onHead = MakeHome("HatOnHead", gardener, hat.transform.position, hat);
        Make("HeadHatMesh", onHead.gameObject, onHead.transform.position);
        onHead.gameObject.AddComponent<ShowMeshWhenInHome>().mesh = named["HeadHatMesh"].transform;
        var rack = MakeHome("HatRack", gardener, strawHat.transform.position, strawHat);
        var shelf = MakeHome("HatShelf", gardener, new Vector3(4, 0.6f, 8.5f), strawHat);
        foreach (var home in new[] { rack, shelf })
        {
            var saved = home.gameObject.AddComponent<SavedPropHome>();
            saved.propHome = home;
            saved.saveKey = "goalCabbage";
            saved.onWhenTrue = home == shelf;
            saved.onWhenFalse = home == rack;
        }
        foreach (var registered in new Component[] { hat, strawHat, onHead, rack })
        {
            GameCollections.RegisterObject(registered.name, registered);
        }
        var hats = Add<Gardener>("GardenerHats", gardener);
        hats.firstHatName = "Hat";
        hats.secondHatName = "StrawHat";
        hats.secondHatHeadPinName = "HatOnHead";
        hats.firstHatPinName = "HatRack";
        hats.hatJobName = "HatJob";

        var ball = MakeProp("Ball", new Vector3(3.64f, 0.6f, 0), false);
        ball.propGroup = PropGroup.toy;
        ball.gameObject.AddComponent<CollisionSounds>().impactSound.impactEvent = "event:/props/ball_hit";

        // The chute throws east, at the edge of the world; pecking its switch re-arms it, and its
        // door shows ready while the scene's switch is on.
        var chute = MakeZone("Chute", new Vector3(5, 0.5f, 0), new Vector3(1.5f, 2, 1.5f)).AddComponent<PropLaunchZone>();
        chute.propLauncher = MakeLauncher("ChuteLauncher", chute, 5);
        chute.fallBackPropLauncher = MakeLauncher("ChuteFallback", chute, 8);
        chute.howLongBeforeFallBack = 1;
        chute.disallowWhenEmpty = true;
        var launchSwitch = Make("LaunchSwitch", null, new Vector3(4.4f, 0.6f, 1.2f), typeof(PeckSwitch));
        var controller = launchSwitch.AddComponent<PropLaunchZoneController>();
        controller.propLaunchZone = chute;
        controller.doorAnimator = Make("ChuteDoor", chute.gameObject, chute.transform.position, typeof(Animator)).GetComponent<Animator>();
        controller.shouldThrowParameter = "shouldThrow";
        controller.readyForThrowCondition = launchSwitch.AddComponent<SwitchConditionOtherSwitch>();
        controller.readyForThrowCondition.otherSwitch = peckSwitch;
        // A kinematic body, so that the goose walks on past it (it is held out of bodiless solids only) and props still hit it.
        var edge = Make("EdgeOfTheWorld", null, new Vector3(11, 1, 0), typeof(Rigidbody), typeof(BoxCollider), typeof(EdgeOfTheWorld));
        edge.GetComponent<BoxCollider>().size = new Vector3(1, 4, 3);
        edge.GetComponent<Rigidbody>().isKinematic = true;

        var shed = MakeZone("Shed", new Vector3(3.5f, 0.5f, -2), new Vector3(2, 2, 2));
        var switcheroo = shed.AddComponent<SwitcherooAdoptGroup>();
        switcheroo.Owner = Folk.gardener;
        switcheroo.propZone = shed.AddComponent<PropZone>();
        Add<PropHome>("ShedHook", shed).homeGroup = PropGroup.toy;

        var hunt = propZone.gameObject.AddComponent<ScavengerHunt>();
        hunt.propGroupHuntables = new[] { new ScavengerHunt.PropGroupHuntable { propGroup = PropGroup.hat, subGoalInfo = new ScavengerHunt.SubGoalInfo { subGoalName = "hatAtPicnic" } } };
        hunt.SingleHuntables = new[] { new ScavengerHunt.SingleHuntable { propReference = new PropReference { prop = ball }, subGoalInfo = new ScavengerHunt.SubGoalInfo { subGoalName = "ballAtPicnic" } } };
        hunt.CollectionHuntables = new ScavengerHunt.CollectionHuntable[0];
        hunt.huntCompleteEventName = "picnicComplete";

        var bush = MakeZone("Bush", new Vector3(9, 0.5f, 0), Vector3.one);
        shooZone.hidingSpot = bush.AddComponent<GooseZone>();
        shooZone.cowerJob.jobName = "CowerJob";
        var hiding = bush.AddComponent<HidingPlace>();
        hiding.owner = Folk.gardener;
        hiding.jobReference.jobName = "SearchJob";

        var door = Add<DoorPointer>("GardenDoor");
        door.doorSwitch = peckSwitch;
        var latch = Add<PeckSwitch>("GardenerLatch", door.gameObject);
        latch.notForGoose = true;
        door.specialSwitches = new List<DoorPointer.SpecialSwitch> { new DoorPointer.SpecialSwitch { doorSwitch = latch, who = Folk.gardener } };
        door.cancelCondition = door.gameObject.AddComponent<SwitchConditionOtherSwitch>();
        door.cancelCondition.otherSwitch = peckSwitch;
    }

    PropHome MakeHome(string name, GameObject parent, Vector3 position, Prop prop)
    {
        var home = Make(name, parent, position).AddComponent<PropHome>();
        home.propReference.prop = prop;
        return home;
    }

    PropLaunchEffect MakeLauncher(string name, PropLaunchZone zone, float speed)
    {
        var launcher = Make(name, zone.gameObject, zone.transform.position).AddComponent<PropLaunchEffect>();
        launcher.transform.rotation = Quaternion.Euler(0, 90, 0);
        launcher.launchSpeed = speed;
        return launcher;
    }
}
