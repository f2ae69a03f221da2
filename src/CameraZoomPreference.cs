/// <summary>
/// Camera zoom choice: default, zoomed out, or zoomed in.
/// </summary>
public enum CameraZoomPreference
{
    Default,
    ZoomedOut,
    ZoomedIn
}
