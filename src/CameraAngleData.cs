using System;
using UnityEngine;

/// <summary>
/// Camera settings at a point: the euler angle, how far zooming out is limited (0 no limit, 1 only
/// the standard distance) and how strongly the polygon's override camera takes over.
/// </summary>
[Serializable]
public struct CameraAngleData
{
    public Vector3 angle;
    [Range(0, 1)]
    public float zoomLimit;
    [Range(0, 1)]
    public float overrideCameraStrength;

    public static CameraAngleData TriLerp(CameraAngleData a, CameraAngleData b, CameraAngleData c, Barycentric barycentric)
    {
        return new CameraAngleData
        {
            angle = barycentric.Interpolate(a.angle, b.angle, c.angle),
            zoomLimit = a.zoomLimit * barycentric.u + b.zoomLimit * barycentric.v + c.zoomLimit * barycentric.w,
            overrideCameraStrength = a.overrideCameraStrength * barycentric.u + b.overrideCameraStrength * barycentric.v + c.overrideCameraStrength * barycentric.w
        };
    }
}
