using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives the camera angle at a position from the first triangle that contains it, or
/// defaultAngleData with an empty fence where none does.
/// </summary>
public class CameraAngleManager : MonoBehaviour
{
    public static CameraAngleManager Instance;

    public List<CameraAngleTri> tris = new List<CameraAngleTri>();
    public CameraAngleData defaultAngleData = new CameraAngleData { angle = new Vector3(40f, 0f, 0f) };

    private void Awake()
    {
        Instance = this;
    }

    public CombinedCameraAngleData SamplePosition(Vector3 position)
    {
        foreach (CameraAngleTri tri in tris)
        {
            if (tri.Contains(position))
            {
                return tri.GetCameraAngleDataForPoint(position);
            }
        }
        return new CombinedCameraAngleData(defaultAngleData, new CameraAnglePolygonData { cameraFence = new CameraFence { cameraFenceColliders = new Collider[0] } });
    }

    /// <summary>
    /// True when p is inside or on the edge of the triangle, whichever way it winds.
    /// </summary>
    public static bool IsInTriangle(Vector2 a, Vector2 b, Vector2 c, Vector2 p)
    {
        float d1 = Cross(a, b, p);
        float d2 = Cross(b, c, p);
        float d3 = Cross(c, a, p);
        bool hasNegative = d1 < 0 || d2 < 0 || d3 < 0;
        bool hasPositive = d1 > 0 || d2 > 0 || d3 > 0;
        return !(hasNegative && hasPositive);
    }

    static float Cross(Vector2 a, Vector2 b, Vector2 p)
    {
        return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
    }
}
