using UnityEngine;

/// <summary>
/// A corner of camera angle triangles. The yaw of its transform is added to the angle's yaw, so
/// turning the sample turns the view.
/// </summary>
public class CameraAngleSample : MonoBehaviour
{
    public Vector3 angle;
    [Range(0, 1)]
    public float zoomLimit;
    [Range(0, 1)]
    public float overrideCameraStrength;

    public CameraAngleData GetTransformedCameraAngleData()
    {
        Vector3 transformedAngle = angle;
        transformedAngle.y += transform.rotation.eulerAngles.y;
        return new CameraAngleData
        {
            angle = transformedAngle,
            zoomLimit = zoomLimit,
            overrideCameraStrength = overrideCameraStrength
        };
    }

    public override string ToString()
    {
        return name + " " + angle;
    }
}
