/*
 * Drives the credits animation's playback speed from held UI input every frame, and reports when
 * the credits end in either direction. Update writes one float to the animator: normal speed by
 * default, the fast-forward value while the configured button is held, and the rewind value while
 * back is held. CreditsOver and CreditsOverBackwards hide the object and raise the matching
 * callback, which MainMenuBase subscribes to in its Awake.
 */
using UnityEngine;

public class CreditsMenu : MonoBehaviour {
    /// <summary>
    /// Selects which held inputs fast-forward the credits: confirm, pause, or either one.
    /// </summary>
    public enum FastForwardButtons {
        Accept,
        Start,
        Both
    }

    public Animator myAnimator;

    /// <summary>
    /// Values written each frame to the animator's CreditsSpeed float; the default rewind value is
    /// negative.
    /// </summary>
    public float normalSpeed = 1f;
    public float fastForwardSpeed = 2f;
    public float rewindSpeed = -1f;
    const string paramCreditsSpeed = "CreditsSpeed";

    private bool initialized;
    private bool ignoreFirstBackwardsEvent;
    /// <summary>
    /// Each flag is set once its input is seen released after enabling, so a button already held
    /// when the credits open changes nothing until it is let go.
    /// </summary>
    private bool forwardCleared, backcleared;

    public System.Action onCreditsOver, onCreditsOverBackwards;

    public FastForwardButtons fastForwardButtons = FastForwardButtons.Accept;

    /// <summary>
    /// Falls back to MainMenuBase's UI world animator when none is assigned, because Update needs
    /// an animator to write to.
    /// </summary>
    public void Initialize() {
        if (this.myAnimator == null) {
            Debug.Log("swapping animator to UI world animator");
            this.myAnimator = MainMenuBase.instance.UIWorldAnimator;
        }
        this.initialized = true;
    }

    private void OnEnable()
    {
        ignoreFirstBackwardsEvent = true;
        forwardCleared = backcleared = false;
    }

    private void Update() {
        float newSpeed = normalSpeed;

        bool fastForward = false;

        if (fastForwardButtons == FastForwardButtons.Accept || fastForwardButtons == FastForwardButtons.Both)
        {
            if (UIInputManager.AnyHodlingAction(MGR.INPUTS.UI_CONFIRM))
            {
                fastForward = true;
            }
        }

        if (fastForwardButtons == FastForwardButtons.Start || fastForwardButtons == FastForwardButtons.Both)
        {
            if (UIInputManager.AnyHodlingAction(MGR.INPUTS.ACTION_PAUSE))
            {
                fastForward = true;
            }
        }

        bool rewind = UIInputManager.AnyHodlingAction(MGR.INPUTS.UI_BACK);

        if (!fastForward)
        {
            forwardCleared = true;
        }

        if (!rewind)
        {
            backcleared = true;
        }

        // Holding both inputs cancels out: confirm and back held together give normalSpeed rather
        // than 2 or -1.
        if (fastForward && rewind)
        {
            newSpeed = normalSpeed;
        }
        else if (forwardCleared && fastForward)
        {
             newSpeed = fastForwardSpeed;
        }
        else if (backcleared && rewind)
        {
            newSpeed = rewindSpeed;
        }

        this.myAnimator.SetFloat(paramCreditsSpeed, newSpeed);
    }

    public void CreditsOver()
    {
        gameObject.SetActive(false);

        if(onCreditsOver != null)
        {
            onCreditsOver();
        }
    }

    public void CreditsOverBackwards()
    {
        // The first backwards-end call after each enable is ignored; only a later call hides the
        // credits and raises onCreditsOverBackwards.
        if (ignoreFirstBackwardsEvent)
        {
            ignoreFirstBackwardsEvent = false;
        }
        else
        {
            gameObject.SetActive(false);

            if (onCreditsOverBackwards != null)
            {
                onCreditsOverBackwards();
            }
        }
    }

    public void OnDisable() {
    }
}
