using UnityEngine;

/// <summary>
/// An index into the screen's resolutions, largest (last) by default.
/// </summary>
public class ResolutionSetting : SettingInfo
{
    public ResolutionSetting()
    {
        Resolution[] resolutions = Screen.resolutions;
        base.Label = "SETTING_RESOLUTION";
        base.Options = new string[resolutions.Length];
        for (int i = 0; i < resolutions.Length; i++)
            base.Options[i] = resolutions[i].width + " x " + resolutions[i].height;
        base.LocaliseOptions = false;
        base._defaultValue = Mathf.Max(0, resolutions.Length - 1);
        this.Load();
        this.Apply();
    }

    /// <summary>
    /// A stored index past the list (another screen) falls back to the default.
    /// </summary>
    public override void Load()
    {
        base.Load();
        if (this.Value < 0 || this.Value >= this.Options.Length)
            this.Value = this._defaultValue;
    }

    public override void Apply()
    {
        if (this.Value < this.Options.Length)
        {
            Resolution resolution = Screen.resolutions[this.Value];
            Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
        }
        base.Apply();
    }
}
