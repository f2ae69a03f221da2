/*
 * Finds the nearest allowed point for a sample against a set of fence colliders. It uses either
 * the closest point on any enabled collider, or a point projected through each collider in turn.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraFence
{
	public enum FenceMode
	{
		Intersection = 0,
		Union = 1
	}

	public Collider[] cameraFenceColliders;

	public FenceMode fenceMode;

	public Vector3 GetClosestAllowedPoint(Vector3 samplePosition)
	{
		if (fenceMode == FenceMode.Intersection)
		{
			return GetClosestPointIntersection(samplePosition);
		}
		return GetClosestPointUnion(samplePosition);
	}

	private Vector3 GetClosestPointUnion(Vector3 samplePosition)
	{
		// With no enabled collider, this stays Vector3.zero.
		Vector3 result = default(Vector3);
		float closestSqrDistance = float.PositiveInfinity;
		foreach (Collider collider in cameraFenceColliders)
		{
			if (collider.enabled)
			{
				Vector3 closestPoint = collider.ClosestPoint(samplePosition);
				float sqrMagnitude = (closestPoint - samplePosition).sqrMagnitude;
				if (sqrMagnitude < closestSqrDistance)
				{
					result = closestPoint;
					closestSqrDistance = sqrMagnitude;
				}
			}
		}
		return result;
	}

	private Vector3 GetClosestPointIntersection(Vector3 samplePosition)
	{
		Vector3 result = samplePosition;
		foreach (Collider collider in cameraFenceColliders)
		{
			// Each projection starts from the last one, so the result lies on or in the last
			// collider, depends on array order and ignores the enabled flag.
			result = collider.ClosestPoint(result);
		}
		return result;
	}

	public void DrawGizmos()
	{
	}
}
