/// <summary>
/// When on (Value 1), the to-do list uses the legible font (SettingsWardrobe.UseLegibleFont).
/// </summary>
public class LegibleFontSetting : ToggleSetting
{
    public LegibleFontSetting() : base("SETTING_LEGIBLE_FONT")
    {
    }
}
