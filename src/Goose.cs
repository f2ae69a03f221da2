/*
 * Central component for one goose that wires up its helpers and drives them from Unity callbacks.
 * Initialize runs once, on the first OnEnable or Start, building states and helpers and entering
 * the normal state. Each Update turns stick or mouse input into a camera-relative stickAim, then
 * updates the current state, mover and helpers in a fixed order and feeds speeds to the animator.
 * FixedUpdate hands physics to exactly one of the dragger, pose state or mover and then caps
 * upward speed. LateUpdate turns newShoo and newRun into one-frame flags.
 */
using Rewired;
using System.Collections.Generic;
using UnityEngine;

public class Goose : MonoBehaviour, IPostIKUpdatable
{
    public int playerNumber;
    public GooseTuningData tuningData;
    [HideInInspector]
    public Animator gooseEngine;
    [HideInInspector]
    public Vector3 stickAim;
    [HideInInspector]
    public bool justRan;
    [HideInInspector]
    public bool newRun;
    [HideInInspector]
    public bool safeToShoo;
    [HideInInspector]
    public bool justShooed;
    [HideInInspector]
    public bool newShoo;
    [HideInInspector]
    public float walkLoudness = 1;

    [Header("Special Objects")]
    public Transform holdParent;
    public GameObject lookTarget;
    [HideInInspector]
    public Transform head;
    public GameObject targetHighlightPrefab;
    public GameObject goosePoseHighlighter;
    public HearAtDistance honkHearAtDistance;
    public PropHome ribbonHome;

    public List<ShooZone> shooZones;
    [Header("Sounds")]
    public bool useLegacyHonk;

    public Player player;
    [HideInInspector]
    public Rigidbody rb;
    [HideInInspector]
    public RootMotion.FinalIK.AimIK aimIK;
    [HideInInspector]
    public RootMotion.FinalIK.FABRIK fabrik;
    [HideInInspector]
    int shooContactPointsCount;
    [HideInInspector]
    public Holder holder;
    [Header("funny controls")]
    public bool canFlickToRun;
    public bool dropOnButtonUp;
    public TargetHighlighter targetHighlighter;
    [HideInInspector]
    Transform cameraTransform;
    [HideInInspector]
    public GameObject isLookingAtItem;
    [HideInInspector]
    public VisionTarget visionTarget;
    [HideInInspector]
    public bool isSwimming;
    [HideInInspector]
    public float lateralVelocity;

    [Header("mouse")]
    public bool useMouseAim;
    public float mouseAimScalar;
    public bool logStickAim;
    public bool centerAroundGoose;
    public Vector3 gooseCenterBuffer;
    public bool doubleClickToRun;
    [Header("Runningness")]
    public float runningnessSmoothTime;
    public float runningnessGracePeriod;
    public float runningnessMinSpeed;
    public float isRunningByDefaultMinSpeed;

    float runningness;
    float runningnessVelocity;

    [HideInInspector]
    public bool justQuacked
    {
        get
        {
            return gooseHonker.justQuacked;
        }
    }
    public GooseWings gooseWings;
    public GooseHonker gooseHonker;
    public Mover mover;
    public Dragger dragger;

    public GooseNeck gooseNeck;
    public GooseNeckEvents gooseNeckEvents;
    public GooseBeak gooseBeak;
    public GooseTeleporter gooseTeleporter;
    public Jukebox jukebox;
    public GoosePoser goosePoser;
    public GooseCameraHelper gooseCameraHelper;
    public GooseSounds gooseSounds;
    public GooseGround gooseGround;
    public GooseSwimmer gooseSwimmer;
    public GooseEvents gooseEvents;
    public SwitchUser switchUser;
    public GooseShooer gooseShooer;
    public MusicContributor musicContributor;
    public GooseLightBarHelper gooseLightBarHelper;


    [Header("debug")]
    public bool logVerbose;

    // States
    public NormalState normalState;
    public RunState runState;
    public PoseState poseState;
    public IGooseState currentState;


    public bool isHighlightingItem
    {
        get
        {
            return targetHighlighter.active;
        }
    }
    /// <summary>
    /// Selects physics layer 10 only, for the forward raycast in Update.
    /// </summary>
    int layerMask = 1 << 10;

    [HideInInspector]
    public bool isRunning
    {
        get
        {
            return (currentState == runState);
        }
    }
    [HideInInspector]
    public bool isSneaking
    {
        get
        {
            // Sneaking is read from the neck: normal state with headBobAmount above 0.5.
            return currentState == normalState && gooseNeck.headBobAmount > 0.5f;
        }
    }
    /// <summary>
    /// Multiplied into localScale once in Initialize, scales the drag joint limit and is divided
    /// out of lateralVelocity.
    /// </summary>
    public float bigGoseScalar = 1;

    public void Initialize()
    {
        // gooseEngine is assigned below, so once set, repeated calls from OnEnable and Start
        // return here.
        if (gooseEngine != null)
        {
            return;
        }
        gooseEngine = GetComponent<Animator>();
        rb = GetComponent<Rigidbody>();
        aimIK= GetComponent<RootMotion.FinalIK.AimIK>();
        fabrik = GetComponent<RootMotion.FinalIK.FABRIK>();
        holder = GetComponent<Holder>();
        visionTarget = GetComponentInChildren<VisionTarget>();
        head = holdParent.parent;

        // data initalize
        mover = new Mover(this);
        // Helpers may read fields assigned above; Dragger.Initialize uses head to find the
        // SphereCollider.
        dragger.Initialize(this);

        gooseWings.Initialize(this);
        gooseHonker.Initialize(this);
        gooseBeak.Initialize(this);

        gooseGround.Initialize(this);
        jukebox.Initialize(gooseEngine);
        goosePoser.Initialize(this, jukebox);

        normalState = new NormalState(this);
        runState = new RunState(this);
        poseState = new PoseState(this);
        gooseTeleporter = new GooseTeleporter(this);
        gooseNeck.Initialize(this);
        gooseNeckEvents.Initialize(this);
        gooseCameraHelper.Initialize(this);
        gooseSounds.Initialize(this);
        gooseSwimmer.Initialize(this);
        gooseShooer.Initialize(this);
        gooseEvents.Initialize(this);
        gooseLightBarHelper.Initialize(this);
        switchUser = new SwitchUser(this, holdParent);
        musicContributor = new MusicContributor();
        

        // currentState must be set before SwapToState, which calls Exit on it, so this first swap
        // exits and re-enters the normal state.
        currentState = normalState;
        SwapToState(normalState);


        transform.localScale *= bigGoseScalar;

        // required for every function that involves controller inputs. To be initialized only once per goose.
        player = ReInput.players.GetPlayer(playerNumber);
        targetHighlighter = new TargetHighlighter(this);
        shooZones = new List<ShooZone>();
        if (UntitledGooseAPI.OnGooseStartEvent != null)
        {
            UntitledGooseAPI.OnGooseStartEvent(this, new GooseStartEventArgs(this));
        }
    }

    void Start()
    {
        Initialize();
        if (GameManager.instance.onGooseStart != null)
        {
            GameManager.instance.onGooseStart(this);
        }
    }

    public bool GooseHasItem(Prop item)
    {
        if (mover == null)
        {
            return false;
        }
        // Returns false while mover is null; when dragging only the dragged prop counts, otherwise
        // the holder's item.
        if (dragger.active)
        {
            return item == dragger.holdable;
        } else
        {
            return item == holder.holding;
        }
    }

    public BeakHandle ConnectedHandle()
    {
        if (dragger == null)
        {
            return null;
        }
        // A dragged handle takes priority over a carried one; null when neither is connected.
        if (dragger.active)
        {
            return dragger.handle;
        }
        if (holder.heldHandle)
        {
            return holder.heldHandle;
        }
        return null;
    }

    public void SwapToState(IGooseState newState)
    {
        if (logVerbose)
        {
            Debug.Log(this + " swapping state to: " + newState);
        }
        currentState.Exit();
        currentState = newState;
        newState.Enter();
    }

    Vector3 GetStickAim()
    {
        // While movement is locked there is no input at all, mouse aim included.
        if (gooseShooer.isLockingMovement)
        {
            return Vector3.zero;
        }
        float x = player.GetAxis(MGR.INPUTS.ACTION_MOVE_X);
        float z = player.GetAxis(MGR.INPUTS.ACTION_MOVE_Y);

        // MOUSE OVERLAY:
        if (useMouseAim && player.GetButton(MGR.INPUTS.Mouse_Move_Button))
        {
            float centerX = 0.5f;
            float centerY = 0.5f;
            if (centerAroundGoose)
            {
                Vector3 viewPosition = GameManager.instance.mainCamera.WorldToViewportPoint(transform.position);
                centerX = viewPosition.x;
                centerY = viewPosition.y;
                // Keeps the aim center at least gooseCenterBuffer from each viewport edge; a
                // buffer of 0.2 limits it to 0.2 to 0.8.
                centerX = Mathf.Clamp(centerX, gooseCenterBuffer.x, 1 - gooseCenterBuffer.x);
                centerY = Mathf.Clamp(centerY, gooseCenterBuffer.y, 1 - gooseCenterBuffer.y);
            }
            Vector2 pos = Rewired.ReInput.controllers.Mouse.screenPosition;
            // Cursor at 750 on a 1000-pixel-wide screen, center 0.5 and mouseAimScalar 4 gives x =
            // (0.75 - 0.5) * 4 = 1.
            x = (pos.x / Screen.width - centerX) * mouseAimScalar;
            z = (pos.y / Screen.height - centerY) * mouseAimScalar;
        }

        Vector3 stickAim = new Vector3(x, 0, z);

        if (logStickAim)
        {
            Debug.Log("stick aim" + stickAim);
        }
        if (cameraTransform == null)
        {
            cameraTransform = GameManager.instance.mainCamera.transform;
        }
        // Only the camera's yaw is kept, so input turns with the camera but stays horizontal.
        Vector3 cameraRotation = cameraTransform.rotation.eulerAngles;
        cameraRotation.z = 0;
        cameraRotation.x = 0;
        stickAim = Quaternion.Euler(cameraRotation) * stickAim;
        // Length is capped at 1: (1, 0, 1) becomes about (0.707, 0, 0.707), while shorter input
        // passes unchanged.
        if (stickAim.magnitude > 1)
        {
            stickAim.Normalize();
        }
        return stickAim;
    }

    void Update()
    {
        // Read before the state and mover update so they act on this frame's input;
        // Dragger.FixedUpdate also reads it.
        stickAim = GetStickAim();
        currentState.Update();
        mover.Update();
        gooseHonker.Update();
        // Dividing by bigGoseScalar makes the animator speed size-independent: at scalar 2, a
        // speed of 4 reports 2.
        lateralVelocity = new Vector3(rb.velocity.x, 0, rb.velocity.z).magnitude / bigGoseScalar;
        gooseEngine.SetFloat(GooseAnimationParameters.walkSpeed, lateralVelocity);

        // Skipped when deltaTime is zero, as with a time scale of zero, so runningness keeps its
        // value.
        if (Time.deltaTime > 0)
        {
            float runningnessCandidate = 0;
            // Target is 1 in the run state while above runningnessMinSpeed or while timeInRunState
            // is under the grace period, or in any state above isRunningByDefaultMinSpeed;
            // SmoothDamp eases toward it over runningnessSmoothTime.
            if ((currentState == runState && (lateralVelocity > runningnessMinSpeed || runState.timeInRunState < runningnessGracePeriod)) || lateralVelocity > isRunningByDefaultMinSpeed)
            {
                runningnessCandidate = 1;
            }
            runningness = Mathf.SmoothDamp(runningness, runningnessCandidate, ref runningnessVelocity, runningnessSmoothTime);
            gooseEngine.SetFloat(GooseAnimationParameters.runningness, runningness);
        }


        
        gooseNeck.Update();
        gooseNeckEvents.Update();
        gooseWings.Update();

        // Anything on layer 10 within 0.5 units straight ahead of the goose origin makes shooing
        // unsafe.
        if (Physics.Raycast(transform.position, transform.forward, 0.5f, layerMask))
        {
            safeToShoo = false;
        }
        else
        {
            safeToShoo = true;
        }
        dragger.AlwaysUpdate();
        gooseTeleporter.Update();
        goosePoser.Update();
        gooseCameraHelper.LateUpdate();
        isSwimming = gooseSwimmer.isSwimming;
        gooseEngine.SetBool(GooseAnimationParameters.inWater, isSwimming);
        gooseBeak.Update();
        gooseSounds.Update();
        gooseShooer.Update();
        gooseSwimmer.Update();
        gooseLightBarHelper.Update();
        musicContributor.UpdateAsGoose(this);
    }

    private void FixedUpdate()
    {
        // Exactly one system drives the Rigidbody each physics step: dragging first, then posing,
        // then normal movement.
        if (dragger.active)
        {
            dragger.FixedUpdate();
        }
        else if (currentState == poseState)
        {
            poseState.FixedUpdate();
        }
        else
        {
        	mover.FixedUpdate();
        }


        Vector3 limitedVelocity = rb.velocity;
        // Applied after whichever driver ran, so none can push the goose up faster than
        // maxUpwardVelocity; downward speed is not limited.
        limitedVelocity.y = Mathf.Min(limitedVelocity.y, tuningData.maxUpwardVelocity);
        rb.velocity = limitedVelocity;
    }

    private void OnDrawGizmosSelected()
    {
        gooseBeak.OnDrawGizmosSelected();
        if (gooseCameraHelper != null)
        {
            gooseCameraHelper.OnDrawGizmosSelected();
        }
        gooseGround.OnDrawGizmosSelected();
    }

    public void Shoo(GameObject shooer)
    {
        gooseShooer.Shoo(shooer, true);
    }

    public void Shoo(Vector3 direction)
    {
        gooseShooer.Shoo(direction, true, false);
    }

    public void Drop()
    {
        // Both releases run if the goose is dragging and holding at once.
        if (dragger.active)
        {
            dragger.Drop();
        }
        if (holder.holding)
        {
            holder.Drop();
        }
    }


    public void LateUpdate()
    {
        gooseBeak.LateUpdate();
        // A newShoo raised during a frame makes justShooed true for exactly one LateUpdate pass
        // and false on the next; newRun and justRan work the same way.
        if (newShoo)
        {
            justShooed = true;
            newShoo = false;
        }
        else
        {
            justShooed = false;
        }
        // Do this one frame early because sound events are 
        // called at the beginning of the next frame:
        if (newRun)
        {
            justRan = true;
            newRun = false;
        }
        else
        {
            justRan = false;
        }
    }

    public void ClearToggleButtons()
    {
        gooseWings.buttonIsToggledOn = false;
        gooseNeck.neckIsToggledOn = false;
    }

    public void PostIKUpdate()
    {
        targetHighlighter.Update();
    }

    public void OnEnable()
    {
        // The first enable comes before Start, so the goose is initialized here first.
        Initialize();
        gooseHonker.PlayGlobalHonk();
    }

    public void OnDisable()
    {
        if (targetHighlighter != null)
            targetHighlighter.Hide();
        ClearToggleButtons();
        gooseLightBarHelper.OnDisable();
    }

    public void OnDestroy()
    {
        musicContributor.OnDestroy();
    }

    public void UseSwitchOfPose(AnimationEvent animationEvent)
    {
        goosePoser.UseSwitchOfPose(animationEvent);
    }

    // Animation Events

    void PlayAudioEvent(AnimationEvent animationEvent)
    {
        // While a pose plays, sounds fired by events on any other clip are dropped, so only the
        // pose clip's audio plays.
        if (goosePoser.poserActive && animationEvent.animatorClipInfo.clip != goosePoser.currentPose.clip)
        {
            if (logVerbose)
            {
                Debug.Log("blocking sound: " + animationEvent.stringParameter + " due to pose");
            }
            return;
        }
        AudioManager.TriggerOneShotEvent(animationEvent.stringParameter, transform);
    }
}
