using UnityEngine;

/// <summary>
/// The sound of the scene: the ambience with two areas (Intro east, Garden west, overlapping
/// around x = -4) felt by the camera, a fountain and chimes that loop by distance, the goose's
/// feet (lifted in turn by the walk, as the engine's animation would), a foot on the gardener,
/// impact sounds on the props, the goose's flap clip and the gardener's whistle clip, and the
/// basic sound prefab.
/// </summary>
public partial class Scene
{
    partial void AddSound()
    {
        var basicSound = new GameObject("BasicSound", typeof(AudioSource), typeof(SoundHit));
        basicSound.GetComponent<SoundHit>().audioS = basicSound.GetComponent<AudioSource>();
        baseManager.prefabs.basicSoundPrefab = basicSound;
    }

    /// <summary>The sounds of the world.</summary>
    partial void AddSoundSources()
    {
        var ambience = gameManager.gameObject.AddComponent<AmbienceManager>();
        ambience.eventName = "event:/ambience/village";
        gameManager.ambienceManager = ambience;
        AddAmbienceArea(GoalListArea.Intro, new Vector3(22, 0, 0), new Vector3(56, 20, 100), new Vector3(5, 0, 0));
        AddAmbienceArea(GoalListArea.Garden, new Vector3(-26, 0, 0), new Vector3(48, 20, 100), new Vector3(-15, 0, 0));

        GameCollections.RegisterObject("Goose", goose.gameObject);
        var fountain = Add<DistanceLoopingSound>("Fountain");
        fountain.transform.position = water.transform.position;
        fountain.transformReference = "Goose";
        fountain.eventName = "event:/ambience/fountain";
        fountain.parameterName = "distance";
        fountain.distanceAt0 = 2;
        fountain.distanceAt1 = 12;
        var chimes = Add<GooseDistanceLoopingSound>("Chimes");
        chimes.transform.position = propZone.transform.position;
        chimes.eventName = "event:/ambience/chimes";
        chimes.parameterName = "distance";
        chimes.distanceAt0 = 2;
        chimes.distanceAt1 = 12;

        var steps = ScriptableObject.CreateInstance<FootstepSoundEvents>();
        steps.grass = Steps("grass", true);
        steps.concrete = Steps("concrete", true);
        steps.wood = Steps("wood", false);
        var walk = goose.gameObject.AddComponent<WalkCycle>();
        walk.goose = goose;
        walk.feet = new[] { AddFoot("LeftFoot", goose.gameObject, new Vector3(-0.1f, 0.03f, 0), steps), AddFoot("RightFoot", goose.gameObject, new Vector3(0.1f, 0.03f, 0), steps) };
        walk.posed = new[] { goose.holdParent.parent, named["FootL"].transform, named["FootR"].transform };
        var flap = goose.gameObject.AddComponent<SoundClip>();
        flap.animator = goose.GetComponent<Animator>();
        flap.parameter = GooseAnimationParameters.wingsBool;
        flap.clip = new AnimationClip { name = "Flap", length = 0.5f };
        flap.sound = "event:/goose/flap";
        AddFoot("GardenerFoot", person.gameObject, person.transform.position + Vector3.up * 0.03f, steps);
        person.gameObject.AddComponent<AudioEventCatcher>();
        // His animator's controller loops a whistle while he stands, whose event the catcher plays.
        var whistle = person.gameObject.AddComponent<SoundClip>();
        whistle.animator = person.gameObject.AddComponent<Animator>();
        whistle.animator.SetBool(whistle.parameter = "standing", true);
        whistle.clip = new AnimationClip { name = "Whistle", length = 5 };
        whistle.sound = "event:/gardener/whistle";
        whistle.stringParameter = true;

        carryProp.gameObject.AddComponent<CollisionSounds>().impactSound.impactEvent = "event:/props/bell_hit";
        dragProp.gameObject.AddComponent<CollisionSounds>().impactSound.impactEvent = "event:/props/crate_hit";
    }

    void AddAmbienceArea(GoalListArea area, Vector3 center, Vector3 size, Vector3 sample)
    {
        var volume = MakeZone(area + "Ambience", center, size);
        volume.layer = 2;
        volume.AddComponent<AmbienceVolume>().area = area;
        Make(area + "AmbienceSample", null, sample).AddComponent<AmbienceSample>().area = area;
    }

    static FootstepSoundEvents.SingleSurfaceFootstepEvents Steps(string surface, bool every)
    {
        var prefix = "event:/footsteps/" + surface + "_";
        return every
            ? new FootstepSoundEvents.SingleSurfaceFootstepEvents { walk = prefix + "walk", run = prefix + "run", sneak = prefix + "sneak", scuff = prefix + "scuff", turn = prefix + "turn" }
            : new FootstepSoundEvents.SingleSurfaceFootstepEvents { walk = prefix + "walk", run = prefix + "run" };
    }

    Transform AddFoot(string name, GameObject parent, Vector3 position, FootstepSoundEvents steps)
    {
        var foot = Make(name, parent, position);
        if (!parent.GetComponent<Rigidbody>())
        {
            // The ground is felt through a body: a person's foot carries its own.
            foot.AddComponent<Rigidbody>().isKinematic = true;
        }
        var trigger = foot.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = 0.05f;
        // The tracker hears the ground before the foot plays it.
        var tracker = foot.AddComponent<SurfaceTracker>();
        var gooseFoot = foot.AddComponent<GooseFoot>();
        gooseFoot.surfaceTracker = tracker;
        gooseFoot.footstepSoundEvents = steps;
        return foot.transform;
    }

    /// <summary>
    /// The engine's part of the walk animation: each frame, before the IK and the fixers (in
    /// LateUpdate), the head and the grounded feet are put back in their pose, as they were when
    /// the world woke; while the goose moves, its feet lift in turn.
    /// </summary>
    class WalkCycle : MonoBehaviour
    {
        public Goose goose;
        public Transform[] feet, posed;
        Vector3[] positions;
        Quaternion[] rotations;
        float phase;

        void Awake()
        {
            positions = System.Array.ConvertAll(posed, t => t.localPosition);
            rotations = System.Array.ConvertAll(posed, t => t.localRotation);
        }

        void Update()
        {
            for (int i = 0; i < posed.Length; i++)
            {
                posed[i].localPosition = positions[i];
                posed[i].localRotation = rotations[i];
            }
            phase += goose.lateralVelocity * Time.deltaTime * 6f;
            for (int i = 0; i < feet.Length; i++)
            {
                var position = feet[i].localPosition;
                position.y = 0.03f + Mathf.Max(0f, Mathf.Sin(phase + i * Mathf.PI)) * 0.1f;
                feet[i].localPosition = position;
            }
        }
    }

    /// <summary>
    /// The engine's part of a looping clip with a sound event: while the animator's bool is on, the
    /// clip plays and, at its start and each loop, sends PlayAudioEvent to the animator's object,
    /// with the event, or with its string where the receiver takes that.
    /// </summary>
    class SoundClip : MonoBehaviour
    {
        public Animator animator;
        public string parameter, sound;
        public AnimationClip clip;
        public bool stringParameter;
        float time = -1;

        void Update()
        {
            if (!animator.GetBool(parameter))
            {
                time = -1;
            }
            else if (time < 0 || (time += Time.deltaTime) >= clip.length)
            {
                time = 0;
                animator.SendMessage("PlayAudioEvent", stringParameter ? sound : (object)new AnimationEvent { functionName = "PlayAudioEvent", stringParameter = sound, animatorClipInfo = new AnimatorClipInfo { clip = clip } });
            }
        }
    }
}
