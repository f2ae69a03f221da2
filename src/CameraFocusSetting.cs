/// <summary>
/// When on (Value 1), the camera frames the goose alone and leaves people out
/// (SettingsWardrobe.CameraIsIgnoringPeople).
/// </summary>
public class CameraFocusSetting : ToggleSetting
{
    public CameraFocusSetting() : base("SETTING_CAMERA_FOCUS")
    {
    }
}
