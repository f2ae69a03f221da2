/*
 * Serializable pairing of an override camera with its camera fence.
 */
using System;

[Serializable]
public struct CameraAnglePolygonData
{
    public OverrideCamera overrideCamera;

    public CameraFence cameraFence;
}
