/*
 * Detects the player steering hard against the running direction. While running and not dragging,
 * with the stick past corneringMinStickMagnitude and its dot below corneringMaxDot, time
 * accumulates. Once that time exceeds corneringMinTime, onBadCorner fires on every such frame. Any
 * frame that fails a condition resets the timer to zero.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GooseEvents
{
	[HideInInspector]
	public Goose goose;

	[Header("cornering")]
	public Action onBadCorner;

	public float corneringMinStickMagnitude;

	public float corneringMaxDot;

	public float corneringMinTime;

	private float timeBadCorneringSoFar;

	[Header("debug")]
	public bool logVerbose;

	public void Initialize(Goose goose)
	{
		this.goose = goose;
	}

	public void CheckBadCorner(float stickMagnitude, float stickDot)
	{
		if (logVerbose)
		{
			Debug.Log("stick magnitude: " + stickMagnitude + " stick dot: " + stickDot);
		}
		if (goose.currentState == goose.runState && !goose.dragger.active && stickMagnitude > goose.gooseEvents.corneringMinStickMagnitude && stickDot < goose.gooseEvents.corneringMaxDot)
		{
			timeBadCorneringSoFar += Time.deltaTime;
			if (timeBadCorneringSoFar > corneringMinTime)
			{
				if (logVerbose)
				{
					Debug.Log("bad cornering event");
				}
				if (onBadCorner != null)
				{
					onBadCorner();
				}
			}
		}
		else
		{
			timeBadCorneringSoFar = 0f;
		}
	}
}
