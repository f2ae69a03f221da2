/*
 * Drives screen transitions through an Animator. RequestTransition sets the transition type and
 * the open or closed parameter, shows the loading throbber if asked, stores a callback and
 * refreshes the screen wipe. When the animation reports completion, OnWipeFinish runs the stored
 * callback once. The static instance is read from BaseManager, and Awake registers this component
 * there.
 */
using System;
using UnityEngine;

public class TransitionController : MonoBehaviour
{
	public static TransitionController instance
	{
		get
		{
			return BaseManager.instance.transitionController;
		}
	}

	public static void RequestTransition(bool shouldBeClosed, Action callback, TransitionController.TransitionType transitionType = TransitionController.TransitionType.CircleWipe, bool displayLoadingMessages = false)
    {

        if (TransitionController.instance.logVerbose)
        {
            Debug.Log("requesting transition. to closed?: " + shouldBeClosed.ToString() + " callback: " + callback);
        }
        TransitionController.instance.loadingThrobber.gameObject.SetActive(displayLoadingMessages);
        // A new request replaces any pending callback, so only the latest one runs.
        TransitionController.instance.onWipeFinish = callback;
		TransitionController.instance.myAnimator.SetInteger(TransitionController.paramTransitionType, (int)transitionType);
		TransitionController.instance.myAnimator.SetBool(TransitionController.paramTransitionClosed, shouldBeClosed);
		TransitionController.instance.screenWipe.RefreshTarget();
	}

	private void Awake()
	{
		BaseManager.instance.transitionController = this;
		this.screenWipe = base.GetComponentInChildren<ScreenWipe>(true);
	}

	public void OnWipeFinish()
	{
		if (this.logVerbose)
		{
			Debug.Log(this + " on wipe finish" + this.onWipeFinish);
		}
		if (this.onWipeFinish != null)
		{
			// The field is cleared before the call, so a callback that requests another transition
			// keeps its new callback, and a repeated finish does nothing.
			Action callback = this.onWipeFinish;
			this.onWipeFinish = null;
			callback();
		}
	}

	public static string paramTransitionType = "transitionType";

	public static string paramTransitionClosed = "transitionClosed";

	public Animator myAnimator;

	public ScreenWipe screenWipe;

	public Transform loadingThrobber;

	[Header("debug")]
	public bool logVerbose;

	public Action onWipeFinish;

	public enum TransitionType
	{
		CircleWipe,
		FadeToWhite,
		FadeToBlackFast,
		FadeToBlackSlow,
		FadeToWhiteSlow
	}
}
