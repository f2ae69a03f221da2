/// <summary>
/// An off/on preference (Value 0 or 1), read where it is used, such as SettingsWardrobe.RunIsToggled.
/// </summary>
public class ToggleSetting : SettingInfo
{
    public ToggleSetting(string label)
    {
        base.Label = label;
        base.Options = new string[] { "SETTING_OFF", "SETTING_ON" };
        base.LocaliseOptions = true;
        base._defaultValue = 0;
        this.Load();
        this.Apply();
    }
}
