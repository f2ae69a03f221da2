/// <summary>
/// A sampled camera angle together with the polygon data (override camera, fence) where it was
/// found.
/// </summary>
public struct CombinedCameraAngleData
{
    public CameraAngleData cameraAngleData;
    public CameraAnglePolygonData cameraAnglePolygonData;

    public CombinedCameraAngleData(CameraAngleData cameraAngleData, CameraAnglePolygonData cameraAnglePolygonData)
    {
        this.cameraAngleData = cameraAngleData;
        this.cameraAnglePolygonData = cameraAnglePolygonData;
    }
}
