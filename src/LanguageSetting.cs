using System;

/// <summary>
/// The text language, English by default. Options are each language's own name.
/// </summary>
public class LanguageSetting : SettingInfo
{
    public LanguageSetting()
    {
        base.Label = "SETTING_LANGUAGE";
        base.Options = new string[] { "English", "Français", "Deutsch", "Español" };
        base.LocaliseOptions = false;
        base._defaultValue = (int)LocalizationLanguage.English;
        this.Load();
        this.Apply();
    }

    /// <summary>
    /// An unknown value gives English.
    /// </summary>
    public static LocalizationLanguage IntToLanguage(int value)
    {
        return Enum.IsDefined(typeof(LocalizationLanguage), value) ? (LocalizationLanguage)value : LocalizationLanguage.English;
    }

    public override void Apply()
    {
        LocalizationManager.language = IntToLanguage(this.Value);
        base.Apply();
    }
}
