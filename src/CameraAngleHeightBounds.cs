using System;

/// <summary>
/// Height range a camera triangle applies to; with useBounds off every height is in bounds.
/// </summary>
[Serializable]
public struct CameraAngleHeightBounds
{
    public bool useBounds;
    public float minHeight;
    public float maxHeight;

    public bool IsInBounds(float y)
    {
        return !useBounds || (y >= minHeight && y <= maxHeight);
    }
}
