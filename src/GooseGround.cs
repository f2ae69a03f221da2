/*
 * Tracks what the goose stands on and turns it into a factor for movement while dragging.
 * Collision callbacks keep a count of static-ground contacts and a list of touched props. Each
 * prop is found through a Prop parent or through the BeakHandle under the collider's Rigidbody.
 * RawAmountICanMoveDuringDrag reads these to give 0 or 1, and AmountICanMoveDuringDrag smooths
 * that value. NormalizedHitDistance separately spherecasts down from each cast point. Initialize
 * must run before collisions arrive, as it creates the list and hooks the drag event.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct GooseGround
{
	public LayerMask groundLayers;

	public LayerMask staticGroundLayers;

	public LayerMask propLayers;

	public Transform[] castPoints;

	public float rayDistance;

	private RaycastHit hit;

	[Header("0 is dont move, 1 is move")]
	public AnimationCurve curve;

	public float radius;

	public bool showGizmos;

	public bool alwaysGrounded;

	[Header("read only")]
	public int staticCollisionCount;

	public List<Prop> propCollisions;

	private Goose goose;

	[Header("dampening")]
	public float smoothTime;

	private float dampedDragMoveScalar;

	private float dragMoveScalarVelocity;

	public void Initialize(Goose goose)
	{
		this.goose = goose;
		propCollisions = new List<Prop>();
		staticCollisionCount = 0;
		// Damping restarts at 1 on every drag, so movement begins free and then eases toward the
		// raw value. The handler resets the goose's own field, not a boxed copy of this struct.
		goose.dragger.onStartDrag += g => g.gooseGround.ResetDampening(g);
	}

	public void ResetDampening(Goose goose)
	{
		dampedDragMoveScalar = 1f;
		dragMoveScalarVelocity = 0f;
	}

	/// <summary>
	/// SmoothDamp advances by the frame's delta time, so one call per frame eases a change from 1
	/// to 0 instead of snapping.
	/// </summary>
	public float AmountICanMoveDuringDrag()
	{
		float target = RawAmountICanMoveDuringDrag();
		dampedDragMoveScalar = Mathf.SmoothDamp(dampedDragMoveScalar, target, ref dragMoveScalarVelocity, smoothTime);
		return dampedDragMoveScalar;
	}

	/// <summary>
	/// Any static ground contact, or a prop other than the one being dragged, gives 1; touching
	/// only the dragged prop, or nothing, gives 0.
	/// </summary>
	public float RawAmountICanMoveDuringDrag()
	{
		if (alwaysGrounded)
		{
			return 1f;
		}
		if (staticCollisionCount > 0)
		{
			return 1f;
		}
		foreach (Prop propCollision in propCollisions)
		{
			if (goose.dragger.holdable != propCollision)
			{
				return 1f;
			}
		}
		return 0f;
	}

	public float NormalizedHitDistance()
	{
		float shortestDistance = rayDistance;
		foreach (Transform castPoint in castPoints)
		{
			// A miss leaves the result as it was, at most rayDistance.
			if (Physics.SphereCast(castPoint.position, radius, Vector3.down, out hit, rayDistance, groundLayers, QueryTriggerInteraction.Ignore))
			{
				shortestDistance = Mathf.Min(hit.distance, shortestDistance);
			}
		}
		// E.g. a rayDistance of 0.5 with the nearest hit at 0.1 gives 0.2; no hit gives 1.
		return shortestDistance / rayDistance;
	}

	public bool IsInLayerMask(LayerMask layerMask, int layer)
	{
		// True when the layer's bit is already set, since OR-ing it in then leaves the mask
		// unchanged; layer 3 is bit value 8.
		return layerMask == (layerMask | (1 << layer));
	}

	/// <summary>
	/// Fallback for colliders with no Prop parent: climbs to the Rigidbody, finds a BeakHandle
	/// beneath it and returns that handle's prop, or null with a warning.
	/// </summary>
	public Prop GetPropOnConnectedGameObject(GameObject go)
	{
		Rigidbody body = go.GetComponentInParent<Rigidbody>();
		if (body == null)
		{
			Debug.LogWarning("error: this collider doesn't seem to be part of a prop?: " + go);
			return null;
		}
		BeakHandle handle = body.GetComponentInChildren<BeakHandle>();
		if (handle == null)
		{
			Debug.LogWarning(this + " collider doesn't seem to have a beak handle: " + body);
			return null;
		}
		return handle.prop;
	}

	public void OnCollisionEnter(Collision col)
	{
		if (col.collider.isTrigger)
		{
			return;
		}
		// Static layers are checked first, so a layer in both masks counts as static. Each enter
		// adds a list entry, so a prop touched by two colliders appears twice.
		if (IsInLayerMask(staticGroundLayers, col.collider.gameObject.layer))
		{
			staticCollisionCount++;
		}
		else
		{
			if (!IsInLayerMask(propLayers, col.collider.gameObject.layer))
			{
				return;
			}
			Prop prop = col.collider.GetComponentInParent<Prop>();
			if (prop == null)
			{
				prop = GetPropOnConnectedGameObject(col.collider.gameObject);
			}
			if (prop == null)
			{
				Debug.LogWarning("Couldn't find connected prop: " + col.collider);
			}
			else
			{
				propCollisions.Add(prop);
			}
		}
	}

	public void OnCollisionExit(Collision col)
	{
		if (col.collider.isTrigger)
		{
			return;
		}
		// Mirrors OnCollisionEnter's lookup so counts and list entries pair up; List.Remove drops
		// one matching entry.
		if (IsInLayerMask(staticGroundLayers, col.collider.gameObject.layer))
		{
			staticCollisionCount--;
			return;
		}
		if (IsInLayerMask(propLayers, col.collider.gameObject.layer))
		{
			Prop prop = col.collider.GetComponentInParent<Prop>();
			if (prop == null)
			{
				prop = GetPropOnConnectedGameObject(col.collider.gameObject);
			}
			if (prop != null)
			{
				propCollisions.Remove(prop);
			}
		}
	}

	public void OnDrawGizmosSelected()
	{
		if (!showGizmos)
		{
			return;
		}
		Gizmos.color = Color.grey;
		foreach (Transform castPoint in castPoints)
		{
			Gizmos.DrawRay(castPoint.position, Vector3.down * rayDistance);
			Gizmos.DrawWireSphere(castPoint.position, radius);
			Gizmos.DrawWireSphere(castPoint.position + Vector3.down * rayDistance, radius);
		}
	}
}
