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
    /// A stored value that is no language falls back to the default.
    /// </summary>
    public override void Load()
    {
        base.Load();
        if (this.Value < 0 || this.Value >= this.Options.Length)
            this.Value = this._defaultValue;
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
