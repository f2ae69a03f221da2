/// <summary>
/// Pad vibration, on by default. Value 1 turns it off (SettingsWardrobe.RumbleDisabled, which
/// RumbleManager reads), so the options read On, Off.
/// </summary>
public class VibrationSetting : ToggleSetting
{
    public VibrationSetting() : base("SETTING_VIBRATION")
    {
        base.Options = new string[] { "SETTING_ON", "SETTING_OFF" };
    }
}
