/*
 * Blends per-corner camera angle data across a triangle laid on the XZ plane. Contains first
 * rejects points outside the height bounds and then runs a 2D triangle test on flattened
 * positions. GetCameraAngleDataForPoint turns the point's barycentric weights into a tri-lerp of
 * the three corners' transformed data and pairs the result with the shared polygon data.
 */
using System;
using UnityEngine;

[Serializable]
public struct CameraAngleTri
{
	public CameraAngleSample cornerA;

	public CameraAngleSample cornerB;

	public CameraAngleSample cornerC;

	public CameraAngleHeightBounds heightBounds;

	public CameraAnglePolygonData polygonData;

	/// <summary>
	/// Drops height so all triangle math runs on the ground plane (x, z).
	/// </summary>
	private Vector2 Flatten(Vector3 point)
	{
		return new Vector2(point.x, point.z);
	}

	private Barycentric GetCoordinatesOfTri(Vector2 a, Vector2 b, Vector2 c, Vector2 p)
	{
		return new Barycentric(a, b, c, p);
	}

	public CombinedCameraAngleData GetCameraAngleDataForPoint(Vector3 point)
	{
		Barycentric coordinatesOfTri = GetCoordinatesOfTri(Flatten(cornerA.transform.position), Flatten(cornerB.transform.position), Flatten(cornerC.transform.position), Flatten(point));
		// Any weight outside 0..1 means the flattened point lies outside the triangle. It is only
		// reported and drawn here, and the blend below still uses those weights unchanged.
		if (coordinatesOfTri.u > 1f || coordinatesOfTri.v > 1f || coordinatesOfTri.w > 1f || coordinatesOfTri.u < 0f || coordinatesOfTri.v < 0f || coordinatesOfTri.w < 0f)
		{
			Debug.LogWarning("camera uvw is out of range: this is most likely caused by bad winding in the tri: \n " + cornerA + " " + cornerB + " " + cornerC + "\n the flattened point is" + Flatten(point).ToString("F4"));
			Vector3 interpolated = coordinatesOfTri.Interpolate(cornerA.transform.position, cornerB.transform.position, cornerC.transform.position);
			Debug.DrawLine(point, interpolated, Color.black);
			Debug.DrawLine(point, point + Vector3.up * 0.1f, Color.red);
		}
		return new CombinedCameraAngleData(CameraAngleData.TriLerp(cornerA.GetTransformedCameraAngleData(), cornerB.GetTransformedCameraAngleData(), cornerC.GetTransformedCameraAngleData(), coordinatesOfTri), polygonData);
	}

	public bool Contains(Vector3 point)
	{
		if (!heightBounds.IsInBounds(point.y))
		{
			return false;
		}
		return CameraAngleManager.IsInTriangle(Flatten(cornerA.transform.position), Flatten(cornerB.transform.position), Flatten(cornerC.transform.position), Flatten(point));
	}
}
