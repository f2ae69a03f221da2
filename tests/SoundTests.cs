/*
 * Checks audio behaviour by reading FMOD event parameters and counting sound lines in the captured
 * console. Most tests walk the goose with stick commands to change its distance to areas, loops,
 * surfaces and props, then read parameter values or count footstep and impact lines. Others call
 * AudioManager directly with a missing name or transform, or read the volume that a setting leaves
 * on a bus.
 */
using System.Reflection;
using FMOD.Studio;
using UnityEngine;
using Xunit;

public class SoundTests : TestEngine
{
    static float Parameter(EventInstance instance, string name)
    {
        // The second out value is discarded; only the parameter's value is returned.
        instance.getParameterValue(name, out float value, out _);
        return value;
    }

    float Loop(string name)
    {
        // Relies on the loop component being the MonoBehaviour that GetComponent returns for the
        // named object.
        var loop = scene.named[name].GetComponent<MonoBehaviour>();
        // The event instance is a private field, so it is read by reflection and then asked for
        // its "distance" parameter.
        return Parameter((EventInstance)loop.GetType().GetField("eventInstance", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loop), "distance");
    }

    /// <summary>
    /// For the area "intro" this reads the parameter "distance_intro" on the ambience event.
    /// </summary>
    float Ambience(string area) => Parameter(GameManager.instance.ambienceManager.eventInstance, "distance_" + area);

    [Fact]
    public void HonkAndAnimationEventsPlayOneShots()
    {
        StartGame();
        // Without this flag the "[sound]" lines counted below are not written.
        SharedAudioEvents.instance.logOneShots = true;
        Play("press honk");
        // Calls PlayAudioEvent on the person the way an animation event would.
        scene.person.gameObject.SendMessage("PlayAudioEvent", "event:/gardener/grumble");
        Play("hold flap", "frames 10");
        Assert.Equal(1, CountLines("[sound] event:/goose/honk at"));
        Assert.Equal(1, CountLines("[sound] event:/gardener/grumble at (6.0, 0.0, 6.0)"));
        Assert.Equal(1, CountLines("playing FMOD event: +event:/gardener/grumble from: Gardener"));
        Assert.Equal(1, CountLines("[sound] event:/goose/flap at (0.0, 0.0, 0.0)"));
        Assert.Equal(1, CountLines("[sound] event:/gardener/whistle at (6.0, 0.0, 6.0)"));
    }

    [Fact]
    public void OneShotsAndEventsWithoutANameOrATransformAreLogged()
    {
        StartGame();
        AudioManager.TriggerOneShotEvent("", Vector3.zero);
        // A null transform still logs the sound, but with no "at" position.
        AudioManager.TriggerOneShotEvent("event:/ui/click", (Transform)null);
        Assert.Equal(1, CountLines("no event was provided"));
        Assert.Equal(1, CountLines("[sound] event:/ui/click"));
        Assert.Equal(0, CountLines("event:/ui/click at"));
        AudioManager.EndEvent(AudioManager.BeginEvent(null, scene.goose.transform));
        Assert.Equal(1, CountLines("there is no eventName"));
    }

    [Fact]
    public void AmbienceMixesTheAreasTheCameraIsIn()
    {
        StartGame();
        Assert.Equal(1f, Ambience("intro"));
        Assert.Equal(0f, Ambience("garden"));
        // Between both areas, the nearer sample weighs more.
        Play("stick -1 0", "frames 110", "stick 0 0", "frames 30");
        Assert.InRange(Ambience("intro"), 0.5f, 0.6f);
        Assert.Equal(1f, Ambience("intro") + Ambience("garden"), 3);
        Play("stick -1 0", "frames 200", "stick 0 0", "frames 30");
        Assert.Equal(0f, Ambience("intro"));
        Assert.Equal(1f, Ambience("garden"));
    }

    [Fact]
    public void LoopsFollowTheDistanceToTheirTarget()
    {
        StartGame();
        // The expected value here is 0.6 to two places.
        Assert.Equal((8f - 2f) / 10f, Loop("Fountain"), 2);
        Assert.InRange(Loop("Chimes"), 0.5f, 0.7f);
        Play("stick 0 -1", "frames 150", "stick 0 0", "frames 10");
        Assert.InRange(Loop("Fountain"), 0f, 0.3f);
        Assert.Equal(1f, Loop("Chimes"));
        scene.goose.gameObject.SetActive(false);
        Play("frames 1");
        // With the goose switched off, the chimes distance drops to 0.
        Assert.Equal(0f, Loop("Chimes"));
    }

    [Fact]
    public void WalkingPlaysFootstepsForTheGround()
    {
        StartGame();
        Play("stick 1 0", "frames 50");
        Assert.InRange(CountLines("[sound] event:/footsteps/grass_walk"), 4, 8);
    }

    [Fact]
    public void FootstepsFollowTheSurfaceAndStepTypeFallBackAndCanBeMuted()
    {
        StartGame();
        // The ground material's name is what selects the wood footstep sounds.
        scene.named["Ground"].GetComponent<Collider>().sharedMaterial = new PhysicMaterial { name = "Wood" };
        Play("stick 1 0", "frames 50", "hold run", "frames 50");
        Assert.InRange(CountLines("footsteps/wood_walk"), 1, 8);
        Assert.InRange(CountLines("footsteps/wood_run"), 1, 8);
        scene.goose.dragger.active = true;
        Play("release run", "frames 50");
        // While the dragger is active, steps are expected as concrete_scuff, not a wood sound.
        Assert.InRange(CountLines("footsteps/concrete_scuff"), 1, 8);

        GameSettings.currentSettings.muteFootsteps = true;
        int steps = CountLines("footsteps/");
        Play("frames 50");
        // After muting, the count of footstep lines must stay where it was.
        Assert.Equal(steps, CountLines("footsteps/"));
    }

    [Fact]
    public void PeopleStepAsTheirFootstepperSays()
    {
        StartScene();
        // The game is loaded directly, without going through the menus, so only the person's
        // footstepper decides the step type.
        Loading.LoadGame(0);
        scene.person.body.footstepper.footstepType = FootstepType.Run;
        EngineLoop.RunFrames(2);
        Assert.Equal(1, CountLines("[sound] event:/footsteps/grass_run at (6.0, 0.0, 6.0)"));
    }

    [Fact]
    public void WalkingIntoTheCratePlaysItsImpactOnce()
    {
        StartGame();
        Play("stick -1 0", "frames 150");
        Assert.Equal(1, CountLines("[sound] event:/props/crate_hit"));
    }

    [Fact]
    public void SoundObjectsComeFromThePrefabUnderTheirParentAndTheListenerCanStartMuted()
    {
        scene = Scene.Build();
        GameSettings.currentSettings.legacySoundsStartMuted = true;
        EngineLoop.RunFrames(1);
        Assert.Equal(0f, AudioListener.volume);
        AudioListener.volume = 1;
        var parent = scene.named["UICamera"].transform;
        var source = scene.baseManager.RequestAudioSource(parent.gameObject, true);
        Assert.Same(parent, source.transform.parent);
        Assert.Equal(parent.position, source.transform.position);
    }

    [Fact]
    public void VolumeSettingsReachTheBuses()
    {
        StartScene();
        var sfx = SettingsWardrobe.Instance.SfxVolume;
        sfx.Value = 4;
        sfx.Apply();
        FMODUnity.RuntimeManager.GetBus("Bus:/continuous").getVolume(out float volume, out _);
        // The volume was read before the reset, so this still checks the 4 → 0.4 mapping on the
        // continuous bus.
        sfx.ResetToDefault();
        Assert.Equal(0.4f, volume);
    }
}
