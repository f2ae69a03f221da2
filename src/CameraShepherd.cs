/*
 * Computes a position correction that keeps the ground the camera sees inside the active
 * CameraFence. The ray hits on y = 0 through the left, right, bottom and top screen edge midpoints
 * are each moved to the fence's closest allowed point, and the offsets add up into one correction.
 * The fence passed in is stored, along with gizmo points from the last call, so DrawGizmos can use
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CameraShepherd
{
	private struct GizmoPoint
	{
		private Vector3 position;

		private Color color;

		public bool hasLine;

		public Vector3 otherEnd;

		public GizmoPoint(Vector3 position, Color color)
		{
			this.position = position;
			this.color = color;
			hasLine = false;
			otherEnd = Vector3.zero;
		}

		public GizmoPoint(Vector3 position, Color color, Vector3 otherEnd)
		{
			this.position = position;
			this.color = color;
			hasLine = true;
			this.otherEnd = otherEnd;
		}

		public void Draw()
		{
			Gizmos.color = color;
			Gizmos.DrawSphere(position, 0.05f);
			if (hasLine)
			{
				Gizmos.DrawLine(position, otherEnd);
			}
		}
	}

	public bool shepherdActive;

	private CameraFence activeFence;

	private List<GizmoPoint> gizmoPoints;

	private Plane horizontalZero;

	private Camera myCamera => GameManager.instance.mainCamera;

	private Vector3 GetPointOnHorizontalZero(float x, float y, Camera camera, Vector3 rayOffset)
	{
		horizontalZero = new Plane(Vector3.up, Vector3.zero);
		Ray ray = camera.ScreenPointToRay(new Vector3(x, y));
		ray.origin += rayOffset;
		float enter;
		horizontalZero.Raycast(ray, out enter);
		return ray.GetPoint(enter);
	}

	private Vector3 GetCameraPoint(float x, float y, Vector3 rayOffset)
	{
		return GetPointOnHorizontalZero(x, y, myCamera, rayOffset);
	}

	private Vector3 GetCorrectionFor(Vector3 samplePoint)
	{
		gizmoPoints.Add(new GizmoPoint(samplePoint, Color.white));
		Vector3 closestAllowedPoint = activeFence.GetClosestAllowedPoint(samplePoint);
		gizmoPoints.Add(new GizmoPoint(closestAllowedPoint, Color.red, samplePoint));
		return closestAllowedPoint - samplePoint;
	}

	public Vector3 GetCorrectionForCamera(Vector3 originalPosition, CameraFence activeFence)
	{
		if (gizmoPoints == null)
		{
			gizmoPoints = new List<GizmoPoint>();
		}
		gizmoPoints.Clear();
		// Lets the caller test a position other than the manager's current one. CameraManager
		// passes its own position, which makes this zero.
		Vector3 rayOffset = originalPosition - GameManager.instance.cameraManager.transform.position;
		Vector3 result = Vector3.zero;
		this.activeFence = activeFence;
		// Each sample is cast from the camera already shifted by the corrections so far, so the
		// result depends on this order of the four steps.
		result += GetCorrectionFor(GetCameraPoint(0f, myCamera.pixelHeight / 2, rayOffset + result));
		result += GetCorrectionFor(GetCameraPoint(myCamera.pixelWidth, myCamera.pixelHeight / 2, rayOffset + result));
		result += GetCorrectionFor(GetCameraPoint(myCamera.pixelWidth / 2, 0f, rayOffset + result));
		result += GetCorrectionFor(GetCameraPoint(myCamera.pixelWidth / 2, myCamera.pixelHeight, rayOffset + result));
		// The correction and gizmo points are computed either way, but with the shepherd inactive
		// the camera is not moved.
		if (shepherdActive)
		{
			return result;
		}
		return Vector3.zero;
	}

	public void DrawGizmos()
	{
		if (activeFence != null)
		{
			activeFence.DrawGizmos();
			Gizmos.color = Color.red;
			if (gizmoPoints != null)
			{
				foreach (GizmoPoint gizmoPoint in gizmoPoints)
				{
					gizmoPoint.Draw();
				}
			}
		}
	}
}
