/*
 * Ties the goose to a grabbed prop with a ConfigurableJoint so it can drag it. Initialize must run
 * once to cache the goose, its Rigidbody, the head collider and a SmoothFollower. PickUp adds a
 * fresh joint, moves the head collider onto the body and fires onStartDrag. While active,
 * AlwaysUpdate aims the neck IK at the handle every frame, and FixedUpdate, called by Goose only
 * while active, overwrites the body velocity. Drop destroys the joint, restores the collider and
 * returns the goose to its normal state.
 */
using System;
using UnityEngine;
using RootMotion.FinalIK;

[System.Serializable]
public class Dragger
{
	[Header("Tunings")]
	public float minDownWardsForce = 0.1f;
	private Goose goose;
	private Rigidbody rb;
	[HideInInspector]
	public BeakHandle handle;
	[HideInInspector]
	public Prop holdable;
	private ConfigurableJoint joint;
	[HideInInspector]
	public bool active;
	[HideInInspector]
	public SmoothFollower follower;
	[HideInInspector]
	public SphereCollider headcollider;
	[HideInInspector]
	public bool isStrained;
	[HideInInspector]
	private Transform originalHeadolliderParent;
	[HideInInspector]
	public Transform movedHeadColliderParent;
	[HideInInspector]
	public Action<Goose> onStartDrag;

	private Quaternion headToWorld = Quaternion.Euler(90, 90, 0);
	[HideInInspector]
	private const float dragForce = 1;

	public void Initialize(Goose goose)
	{
		this.goose = goose;
		rb = goose.GetComponent<Rigidbody>();
		joint = goose.GetComponent<ConfigurableJoint>();
		follower = new SmoothFollower();
		follower.parent = goose.gameObject;
		follower.easeTime = 0.1f;
		headcollider = goose.head.GetComponentInChildren<SphereCollider>();
		movedHeadColliderParent = goose.transform;
		originalHeadolliderParent = headcollider.transform.parent;
	}

	public void PickUp(BeakHandle thisHandle)
	{
		if (thisHandle.prop.isPinnedTo)
		{
			thisHandle.prop.PutDown();
		}
		handle = thisHandle;
		joint = goose.gameObject.AddComponent<ConfigurableJoint>();
		holdable = handle.prop;
		joint.connectedBody = handle.rb;
		SoftJointLimit s = joint.linearLimit;
		// Joint slack grows with goose size: a bigGoseScalar of 2 gives a limit of 0.7.
		s.limit = .35f * goose.bigGoseScalar;
		joint.linearLimit = s;
		joint.xMotion = ConfigurableJointMotion.Limited;
		joint.zMotion = ConfigurableJointMotion.Limited;
		joint.yMotion = ConfigurableJointMotion.Limited;
		joint.autoConfigureConnectedAnchor = false;
		// The connected anchor must be in the prop Rigidbody's local space; a handle parented
		// straight to that body already has its localPosition in that space, otherwise its world
		// position is converted.
		if (handle.transform.parent == handle.rb.transform)
		{
			joint.connectedAnchor = handle.transform.localPosition;
		} else
		{
			joint.connectedAnchor = handle.rb.transform.InverseTransformPoint(handle.transform.position);
		}
		joint.anchor = new Vector3(0, 6, 0);
		joint.enableCollision = true;

		active = true;
		follower.target = handle.gameObject;
		// While dragging, the head collider sits on the goose body 4 units up; Drop moves it back
		// under its original parent at zero offset.
		headcollider.transform.parent = movedHeadColliderParent;
		headcollider.transform.localPosition = Vector3.up * 4;
		headcollider.transform.localRotation = Quaternion.identity;
		holdable.propPhysics.SetToDragging();
		holdable.propSounds.TriggerSoundGrab(handle);

		onStartDrag?.Invoke(goose);
	}

	public void Drop()
	{
		GameObject.Destroy(joint);
		active = false;
		follower.target = null;
		Rigidbody handleRb = handle.rb;
		// A 0.1 impulse from the goose origin toward its head nudges the prop at the hold point as
		// it is released.
		Vector3 boopVector = (goose.head.position - goose.transform.position).normalized * 0.1f;
		handleRb.AddForceAtPosition(boopVector, goose.holdParent.position, ForceMode.Impulse);
		headcollider.transform.parent = originalHeadolliderParent;
		headcollider.transform.localPosition = Vector3.zero;
		headcollider.transform.localRotation = Quaternion.identity;
		holdable.propPhysics.SetToNotDragging();
		holdable.propSounds.TriggerSoundRelease(handle);
		goose.SwapToState(goose.normalState);
	}

	Vector3 GetHeadOffset()
	{
		// Points from the handle toward a spot 0.3 above the goose origin, at length 0.1;
		// AlwaysUpdate adds it to the IK target and FixHead looks along its reverse.
		return ((goose.transform.position + Vector3.up * 0.3f) - handle.transform.position).normalized * 0.1f;
	}

	public void FixHead()
	{
		// Blending by follower weight means that at weight 0.5 the head turns halfway from its
		// animated pose toward the handle.
		if (follower.weight > 0)
		{
			Quaternion rot = Quaternion.LookRotation(-GetHeadOffset(), Vector3.up);
			rot *= headToWorld;
			goose.head.rotation = Quaternion.Lerp(goose.head.rotation, rot, follower.weight);
		}
	}

	public void AlwaysUpdate()
	{

		if (active)
		{
			goose.fabrik.solver.IKPosition = handle.transform.position + GetHeadOffset();

			Vector3 dragVelocity = goose.transform.InverseTransformDirection(rb.velocity);
			goose.gooseEngine.SetFloat(GooseAnimationParameters.dragVelX, dragVelocity.x);
			goose.gooseEngine.SetFloat(GooseAnimationParameters.dragVelZ, dragVelocity.z);
			isStrained = CheckIfStrained();

		}
		else
		{
			isStrained = false;
		}
		follower.Update();
		goose.fabrik.solver.IKPositionWeight = follower.weight;
		float epsilon = 0.001f;
		// With epsilon 0.001, a weight above 0.999 turns AimIK off, a weight below 0.001 turns
		// FABRIK off, and a weight in between runs both.
		if (follower.weight > 1 - epsilon)
		{
			goose.aimIK.enabled = false;
		}
		else
		{
			goose.aimIK.enabled = true;
		}

		if (follower.weight < epsilon)
		{
			goose.fabrik.enabled = false;
		}
		else
		{
			goose.fabrik.enabled = true;
		}
		goose.gooseEngine.SetBool(GooseAnimationParameters.isDragging, active);
	}

	public void FixedUpdate()
	{
		// Walk towards the toy
		Vector3 lookDirection = handle.transform.position;
		// Flattening to the goose's height keeps LookAt yaw-only and makes lookVector horizontal.
		lookDirection.y = goose.transform.position.y;
		goose.transform.LookAt(lookDirection);
		Vector3 inputDirection = goose.stickAim;
		Vector3 lookVector = lookDirection - goose.transform.position;
		DragTuning dragTuning = goose.tuningData.tuningSet.dragTuning;
		bool shouldCorrect = Vector3.Angle(lookVector, inputDirection) < dragTuning.correctionAngle;
		if (dragTuning.allowCorrection & shouldCorrect)
		{
			float handedness = 1;
			// A positive signed angle puts the prop clockwise of the stick seen from above, so the
			// target is rotated back toward the stick's side.
			if (Vector3.SignedAngle(inputDirection, lookVector, Vector3.up) > 0)
			{
				handedness = -1;
			}
			// With freeAimDistance 1 and fullyCorrectedDistance 3, a prop 2 away gives 0.5; the
			// result clamps to 0 and 1 outside that range.
			float correctionPercentage = Mathf.InverseLerp(dragTuning.freeAimDistance, dragTuning.fullyCorrectedDistance, lookVector.magnitude);

			// Keeps the stick's magnitude but points correctionAngle off the prop direction, so
			// input aimed almost straight at the prop is bent to the edge of the cone.
			Vector3 correctedTarget = Quaternion.Euler(0, dragTuning.correctionAngle * handedness, 0) * (lookVector.normalized * inputDirection.magnitude);
			inputDirection = Vector3.Lerp(inputDirection, correctedTarget, correctionPercentage);
		}
		Vector3 drivingVector = inputDirection * dragTuning.speed;
		// fall faster if walking off a ledge
		drivingVector.y = rb.velocity.y;
		float threshold = 0.1f;
		// Vertical speed is capped at -0.1, so the body is pushed downward at least that fast
		// while dragging.
		drivingVector.y = Mathf.Min(drivingVector.y, -threshold);
		rb.velocity = drivingVector;
	}

	bool CheckIfStrained()
	{
		return joint.currentForce.magnitude > 10;
	}
}
