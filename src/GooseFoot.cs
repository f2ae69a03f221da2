/*
 * Turns a foot's trigger contacts into footstep sounds and onStep callbacks. Enter and exit keep a
 * count and list of qualifying colliders, and a step fires only when the count rises from zero.
 * The foot must therefore leave all ground before it can step again. The sound comes from the
 * surface tracker's surface and a footstep type. That type is taken from the parent goose, else
 * the parent brain's footstepper, else Walk.
 */
using System.Collections.Generic;
using UnityEngine;

public class GooseFoot : MonoBehaviour
{
	public delegate void FootstepEvent();

	private AudioSource audioS;

	public FootstepSoundEvents footstepSoundEvents;

	private int collisionCount;

	private Goose goose;

	private Brain brain;

	public Collider myMagicFloor;

	public FootstepEvent onStep;

	private const int gooseLayer = 8;

	[Header("debug")]
	public bool logVerbose;

	public SurfaceTracker surfaceTracker;

	public List<Collider> colliders;

	private const string noFootstepTag = "NoFootstep";

	public bool silenced => goose != null && goose.isSwimming;

	private FootstepSurface surface => surfaceTracker.surface;

	private void Start()
	{
		goose = GetComponentInParent<Goose>();
		brain = GetComponentInParent<Brain>();
		if (surfaceTracker == null)
		{
			Debug.LogWarning("there is a bad goose foot on" + GetComponentInParent<Brain>());
		}
	}

	/// <summary>
	/// Ignored: triggers other than myMagicFloor, anything on the goose layer, and objects tagged
	/// NoFootstep.
	/// </summary>
	private bool ShouldIgnore(Collider collider)
	{
		if (!collider.isTrigger || collider == myMagicFloor)
		{
			if (collider.gameObject.layer != gooseLayer)
			{
				return collider.gameObject.CompareTag(noFootstepTag);
			}
			return true;
		}
		return true;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!ShouldIgnore(other))
		{
			collisionCount++;
			colliders.Add(other);
			if (logVerbose)
			{
				Debug.Log("foot collsion: total collsions: " + collisionCount);
			}
			// Only the first contact steps; touching a second collider while already grounded
			// stays silent.
			if (collisionCount == 1)
			{
				PlayStepSound();
				if (onStep != null)
				{
					onStep();
				}
			}
		}
	}

	private void PlayStepSound()
	{
		// Muted by settings or while the goose swims; onStep still fires afterwards.
		if (GameSettings.currentSettings.muteFootsteps || silenced)
		{
			return;
		}
		FootstepType type;
		if (goose != null)
		{
			type = goose.gooseSounds.GetFootstepType();
		}
		else if (brain != null)
		{
			type = brain.body.footstepper.GetFootstepType();
		}
		else
		{
			type = FootstepType.Walk;
		}
		string @event = footstepSoundEvents.GetEvent(surface, type);
		if (string.IsNullOrEmpty(@event))
		{
			Debug.LogWarning(footstepSoundEvents?.ToString() + " has missing sound for " + surface.ToString() + " " + type, this);
		}
		AudioManager.TriggerOneShotEvent(@event, base.transform);
	}

	private void OnTriggerExit(Collider other)
	{
		if (!ShouldIgnore(other))
		{
			collisionCount--;
			colliders.Remove(other);
			// Clamped at zero because OnDisable zeroes the count while contacts may still exit
			// later.
			collisionCount = Mathf.Max(collisionCount, 0);
		}
	}

	private void OnDisable()
	{
		collisionCount = 0;
		surfaceTracker.Clear();
	}
}
