/*
 * Keeps the camera's view inside a set of bound colliders held in a static list.
 * PutFullViewInBounds casts rays through the left, right, bottom and top edge midpoints of the
 * screen onto the y = 0 plane. For each hit outside the bounds, it shifts the camera by how far
 * that hit overshoots, repeating for a set number of passes; Sample supplies the nearest bound
 * point.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraBounds : MonoBehaviour
{
	public int iterations;

	private bool hasMovedDueToBounds;

	private Vector3 preBoundsPosition;

	private Vector3 postBoundsPosition;

	public static List<Collider> _colliders;

	private Plane horizontalZero;

	/// <summary>
	/// Created on first access, so registrars can add colliders before any CameraBounds exists.
	/// </summary>
	public static List<Collider> colliders
	{
		get
		{
			if (_colliders == null)
			{
				_colliders = new List<Collider>();
			}
			return _colliders;
		}
	}

	public void Start()
	{
		GameManager.instance.cameraManager.cameraBounds = this;
		horizontalZero = new Plane(Vector3.up, Vector3.zero);
	}

	public Vector3 Sample(Vector3 point)
	{
		Vector3 result = default(Vector3);
		float closestSqrDistance = float.PositiveInfinity;
		foreach (Collider collider in colliders)
		{
			if (collider.enabled)
			{
				Vector3 closestPoint = collider.ClosestPoint(point);
				float sqrMagnitude = (closestPoint - point).sqrMagnitude;
				if (sqrMagnitude < closestSqrDistance)
				{
					result = closestPoint;
					closestSqrDistance = sqrMagnitude;
				}
			}
		}
		return result;
	}

	private Vector3 GetPointOnHorizontalZero(float x, float y, Camera camera, Vector3 rayOffset)
	{
		Ray ray = camera.ScreenPointToRay(new Vector3(x, y, 0f));
		ray.origin += rayOffset;
		float enter;
		horizontalZero.Raycast(ray, out enter);
		return ray.GetPoint(enter);
	}

	private Vector3 PutOneCornerInBounds(Vector3 cornerPosition, Vector3 targetPosition, ref Vector3 rayOffset)
	{
		// ClosestPoint returns the point itself when it is inside a collider, so the overshoot is
		// zero for a corner already in bounds.
		Vector3 overshoot = cornerPosition - Sample(cornerPosition);
		// The ray offset carries the shift, so later rays are cast from the moved camera.
		rayOffset -= overshoot;
		return targetPosition - overshoot;
	}

	public Vector3 PutFullViewInBounds(CameraManager cameraManager)
	{
		Vector3 rayOffset = Vector3.zero;
		Camera camera = cameraManager.myCamera;
		Vector3 position = cameraManager.transform.position;
		Vector3 boundedPosition = position;
		// Pushing one edge in can push another out, so all four edges are re-checked on each pass,
		// and zero iterations return the position unchanged. Integer division picks the middle
		// pixel, e.g. 1080 / 2 = 540.
		for (int i = 0; i < iterations; i++)
		{
			boundedPosition = PutOneCornerInBounds(GetPointOnHorizontalZero(0f, camera.pixelHeight / 2, camera, rayOffset), boundedPosition, ref rayOffset);
			boundedPosition = PutOneCornerInBounds(GetPointOnHorizontalZero(camera.pixelWidth, camera.pixelHeight / 2, camera, rayOffset), boundedPosition, ref rayOffset);
			boundedPosition = PutOneCornerInBounds(GetPointOnHorizontalZero(camera.pixelWidth / 2, 0f, camera, rayOffset), boundedPosition, ref rayOffset);
			boundedPosition = PutOneCornerInBounds(GetPointOnHorizontalZero(camera.pixelWidth / 2, camera.pixelHeight, camera, rayOffset), boundedPosition, ref rayOffset);
		}
		if (boundedPosition != position)
		{
			hasMovedDueToBounds = true;
			preBoundsPosition = position;
			postBoundsPosition = boundedPosition;
		}
		else
		{
			hasMovedDueToBounds = false;
		}
		return boundedPosition;
	}

	public void DrawGizmosSelected()
	{
		if (hasMovedDueToBounds)
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawLine(preBoundsPosition, postBoundsPosition);
		}
	}
}
