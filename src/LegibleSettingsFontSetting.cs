/// <summary>
/// When on (Value 1), the menus use the legible font (SettingsWardrobe.UseLegibleSettingsFont).
/// </summary>
public class LegibleSettingsFontSetting : ToggleSetting
{
    public LegibleSettingsFontSetting() : base("SETTING_LEGIBLE_SETTINGS_FONT")
    {
    }
}
