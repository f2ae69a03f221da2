/*
 * Lets the goose aim its head at nearby things and grab or peck them. LateUpdate picks one look
 * target per frame. It prefers beakable handles and peck switches, then idle look targets, then
 * other characters. It steers the aim IK toward that target through a SmoothFollower and stores
 * the chosen handle, switch and object. Update then reads those stored choices, left by the
 * previous LateUpdate, to decide reach, set the mouth, request a highlight and turn grab presses
 * into pickups, drops or pecks. Initialize must run before either method, since both use the goose
 * and the follower.
 */
using UnityEngine;

[System.Serializable]
public class GooseBeak
{
	public float maxHandleLookDistance = 1.2f;

	public float maxHandleBeakDistance = 0.45f;

	[Header("tunings")]
	public LayerMask beakBlockingLayers;

	public bool startAtBeak;

	public float beakTimeOutAfterShoo;

	public bool hasVerticalLimit;

	public float maxVerticalLimit;

	[Header("debug")]
	public bool showGizmos;

	/// <summary>
	/// Blocked for beakTimeOutAfterShoo seconds after a shoo; e.g. with a timeout of 0.5 and a shoo
	/// at time 10, reach is refused until time 10.5.
	/// </summary>
	private bool isBlockedDueToShoo => Time.time < timeOfLastShoo + beakTimeOutAfterShoo;

	private Goose goose;

	private SmoothFollower follower;

	private GameObject targetGameObject;

	private PeckSwitch lookingAtPeckSwitch;

	private BeakHandle lookingAtHandle;

	[HideInInspector]
	public bool inReach;

	[HideInInspector]
	public float timeOfLastShoo;

	public void Initialize(Goose goose)
	{
		this.goose = goose;
		follower = new SmoothFollower();
		follower.parent = goose.gameObject;
	}

	public void Update()
	{
		// Reset every frame, so reach holds only when every check below passes in this frame.
		inReach = false;
		if (lookingAtPeckSwitch || lookingAtHandle)
		{
			Vector3 toTarget = targetGameObject.transform.position - goose.holdParent.transform.position;
			// Distance is measured from the hold point, not the head, and must be under
			// maxHandleBeakDistance.
			if (IsInVerticalLimit(toTarget) && toTarget.magnitude < maxHandleBeakDistance)
			{
				Vector3 rayStart = targetGameObject.transform.position;
				Vector3 rayEnd = goose.holdParent.transform.position;
				// Swapping makes the ray start at the hold point instead of the target; a ray
				// starting inside a collider does not report that collider, so the start point
				// decides which end's surroundings can block.
				if (startAtBeak)
				{
					Vector3 swap = rayEnd;
					rayEnd = rayStart;
					rayStart = swap;
				}
				Vector3 rayDirection = rayEnd - rayStart;
				// Reach is granted only if nothing on beakBlockingLayers lies between the two
				// points; triggers never block.
				if (!Physics.Raycast(rayStart, rayDirection, rayDirection.magnitude, beakBlockingLayers, QueryTriggerInteraction.Ignore))
				{
					inReach = true;
				}
			}
		}
		// The shoo timeout and a poser block veto reach after the geometric test, which also keeps
		// the mouth closed below.
		if (isBlockedDueToShoo)
		{
			inReach = false;
		}
		if (goose.goosePoser.blockBeak)
		{
			inReach = false;
		}
		if (inReach)
		{
			goose.gooseEngine.SetFloat(GooseAnimationParameters.mouthOpenness, 1f);
		}
		else
		{
			goose.gooseEngine.SetFloat(GooseAnimationParameters.mouthOpenness, 0f);
		}
		if (inReach)
		{
			// When the target has both a handle and a switch, the handle gets the highlight.
			if (lookingAtHandle)
			{
				goose.targetHighlighter.RequestHere(lookingAtHandle);
			}
			else if (lookingAtPeckSwitch)
			{
				goose.targetHighlighter.RequestHere(lookingAtPeckSwitch);
			}
		}
		// Presses are ignored while time is stopped; releases are not, so a release during a pause
		// still reaches OnButtonUp.
		if (goose.player.GetButtonDown(MGR.INPUTS.ACTION_GRAB) && Time.timeScale > 0f)
		{
			OnButtonDown(inReach, lookingAtHandle, lookingAtPeckSwitch);
		}
		if (goose.player.GetButtonUp(MGR.INPUTS.ACTION_GRAB))
		{
			OnButtonUp();
		}
	}

	/// <summary>
	/// With the limit on, passes only when the vector's height is above maxVerticalLimit; e.g. a
	/// limit of -0.2 accepts y = -0.1 and rejects y = -0.3. Without the limit every vector passes.
	/// </summary>
	public bool IsInVerticalLimit(Vector3 fromTo)
	{
		if (!hasVerticalLimit)
		{
			return true;
		}
		if (fromTo.y > maxVerticalLimit)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Works on the horizontal plane only; points within 0.1 units (squared 0.01) count as faced,
	/// and Vector3.Angle runs 0 to 180, so a tolerance of 90 accepts anything in front.
	/// </summary>
	public bool AmIFacing(Vector3 position, float tolerance)
	{
		Vector3 toPosition = position - goose.transform.position;
		toPosition.y = 0f;
		if (toPosition.sqrMagnitude < 0.01f)
		{
			return true;
		}
		return Vector3.Angle(goose.transform.forward, toPosition) < tolerance;
	}

	public void LateUpdate()
	{
		GameObject lookTarget = null;
		BeakHandle beakHandle = null;
		PeckSwitch peckSwitch = null;
		// closestSqrDistance holds the best squared distance found so far; each later pass has to
		// beat it.
		float closestSqrDistance;
		Vector3 feetPosition = goose.transform.position;
		Vector3 headHeightPosition = goose.transform.position;
		headHeightPosition.y = goose.head.transform.position.y;
		Vector3 forward = goose.transform.forward;
		// Handles are capped at maxHandleLookDistance; with 1.2 the squared cap is 1.44. Distance
		// is taken from the goose's position raised to head height, while the 90-degree front
		// check uses the feet position.
		closestSqrDistance = maxHandleLookDistance * maxHandleLookDistance;
		foreach (BeakHandle handle in GameCollections.Instance.allBeakHandles)
		{
			if (!handle.prop.isDistant)
			{
				Vector3 handlePosition = handle.transform.position;
				float sqrDistance = (handlePosition - headHeightPosition).sqrMagnitude;
				if (sqrDistance < closestSqrDistance && handle.beakableByGoose && Vector3.Angle(forward, handlePosition - feetPosition) < 90f)
				{
					lookTarget = handle.gameObject;
					beakHandle = handle;
					closestSqrDistance = sqrDistance;
				}
			}
		}
		// Switches compete against the running minimum, so a switch replaces a handle only if it
		// is closer.
		foreach (PeckSwitch beakableSwitch in GameCollections.Instance.allBeakablePeckSwitches)
		{
			Vector3 switchPosition = beakableSwitch.transform.position;
			float sqrDistance = (switchPosition - headHeightPosition).sqrMagnitude;
			if (sqrDistance < closestSqrDistance && beakableSwitch.isActiveAndEnabled && Vector3.Angle(forward, switchPosition - feetPosition) < 90f)
			{
				lookTarget = beakableSwitch.gameObject;
				beakHandle = null;
				peckSwitch = beakableSwitch;
				closestSqrDistance = sqrDistance;
			}
		}
		// Idle targets are tried only when no handle or switch was found; the squared cap of 10000
		// is 100 units, and each target's squared distance must also be under its watchDistance.
		if (lookTarget == null)
		{
			closestSqrDistance = 10000f;
			foreach (GooseIdleLookTarget idleLookTarget in GameCollections.Instance.allGooseIdleLookTargets)
			{
				Vector3 idleTargetPosition = idleLookTarget.transform.position;
				float sqrDistance = (idleTargetPosition - headHeightPosition).sqrMagnitude;
				if (idleLookTarget.isActiveAndEnabled && sqrDistance < idleLookTarget.watchDistance && sqrDistance < closestSqrDistance && AmIFacing(idleLookTarget.transform.position, 90f))
				{
					lookTarget = idleLookTarget.gameObject;
					closestSqrDistance = sqrDistance;
				}
			}
		}
		if (lookTarget == null)
		{
			// Last fallback: the nearest active brain within 4.5 units (squared 20.25); the head
			// looks at the brain's lookTarget object, not at the brain itself.
			closestSqrDistance = 20.25f;
			foreach (Brain brain in GameCollections.Instance.allBrains)
			{
				float sqrDistance = (brain.transform.position - headHeightPosition).sqrMagnitude;
				if (brain.isActiveAndEnabled && sqrDistance < closestSqrDistance)
				{
					lookTarget = brain.lookTarget;
					closestSqrDistance = sqrDistance;
				}
			}
		}
		// A handle and a switch on the same object are paired so one press can both pick up and
		// peck; a switch marked notForGoose is dropped from the pair.
		if (beakHandle)
		{
			peckSwitch = beakHandle.GetComponent<PeckSwitch>();
			if (peckSwitch && peckSwitch.notForGoose)
			{
				peckSwitch = null;
			}
		}
		else if (peckSwitch)
		{
			beakHandle = peckSwitch.GetComponent<BeakHandle>();
		}
		// While dragging, the head keeps tracking the dragged handle but nothing new is grabbable;
		// while holding, nothing is looked at or grabbed.
		if (goose.dragger.active)
		{
			lookTarget = goose.dragger.handle.gameObject;
			beakHandle = null;
			peckSwitch = null;
		}
		else if (goose.holder.holding)
		{
			lookTarget = null;
			beakHandle = null;
			peckSwitch = null;
		}
		// An active poser clears every target; otherwise, with no target, the head aims along the
		// stick with weight equal to stick magnitude, so a centred stick gives zero weight.
		if (goose.goosePoser.poserActive)
		{
			lookTarget = null;
			beakHandle = null;
			peckSwitch = null;
		}
		else if (lookTarget == null)
		{
			follower.setTargetUsingPosition(goose.head.transform.position + goose.stickAim);
			follower.weightAim = goose.stickAim.magnitude;
		}
		follower.target = lookTarget;
		follower.Update();
		goose.aimIK.solver.IKPosition = follower.pos;
		goose.aimIK.solver.IKPositionWeight = follower.weight;
		// The IK component is switched off entirely at zero weight.
		goose.aimIK.enabled = follower.weight > 0f;
		// These fields are what the next Update reads.
		goose.isLookingAtItem = lookTarget;
		lookingAtHandle = beakHandle;
		lookingAtPeckSwitch = peckSwitch;
		targetGameObject = lookTarget;
	}

	private void OnButtonDown(bool inReach, BeakHandle beakHandle, PeckSwitch peckSwitch)
	{
		// A press while dragging or holding always drops first, so the grab button toggles between
		// carrying and letting go.
		if (goose.dragger.active)
		{
			goose.dragger.Drop();
			RumbleManager.TriggerRumbleRelease(goose.player);
		}
		else if (goose.holder.holding)
		{
			goose.holder.Drop();
			RumbleManager.TriggerRumbleRelease(goose.player);
		}
		else if (inReach)
		{
			if (beakHandle)
			{
				// needsToBeDragged decides between dragging and carrying.
				if (beakHandle.prop.needsToBeDragged)
				{
					goose.dragger.PickUp(beakHandle);
					RumbleManager.TriggerRumblePickUp(goose.player);
				}
				else
				{
					goose.holder.PickUp(beakHandle);
					RumbleManager.TriggerRumblePickUp(goose.player);
				}
			}
			// Not an else: a handle that also has a switch is both picked up and pecked by one
			// press.
			if (peckSwitch)
			{
				peckSwitch.Peck(goose.switchUser, -1);
				RumbleManager.TriggerRumblePeck(goose.player);
			}
			// Sound and the justBeaked trigger play for every in-reach press.
			goose.gooseSounds.PlayBeakSound();
			goose.gooseEngine.SetTrigger(GooseAnimationParameters.justBeaked);
		}
	}

	private void OnButtonUp()
	{
		// A release drops only when dropOnButtonUp is set; otherwise letting go happens only
		// through a press in OnButtonDown.
		if (goose.dropOnButtonUp)
		{
			if (goose.dragger.active)
			{
				goose.dragger.Drop();
			}
			else if (goose.holder.holding)
			{
				goose.holder.Drop();
			}
		}
	}

	/// <summary>
	/// Moves the current handle between dragger and holder; the handle is read before Drop so the
	/// same one is picked up again.
	/// </summary>
	public void RefreshDragType()
	{
		Debug.Log("refreshing drag type");
		if (goose.dragger.active)
		{
			BeakHandle handle = goose.dragger.handle;
			goose.dragger.Drop();
			goose.holder.PickUp(handle);
		}
		else if (goose.holder.holding)
		{
			BeakHandle heldHandle = goose.holder.heldHandle;
			goose.holder.Drop();
			goose.dragger.PickUp(heldHandle);
		}
	}

	public void OnDrawGizmosSelected()
	{
		if (showGizmos && follower != null)
		{
			// Sphere radius grows with follower weight, up to 0.045 at full weight.
			Gizmos.DrawSphere(follower.pos, follower.weight * 0.045f);
		}
	}
}
