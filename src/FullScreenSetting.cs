using UnityEngine;

/// <summary>
/// Full screen or windowed; on (Value 1) by default.
/// </summary>
public class FullScreenSetting : SettingInfo
{
    public FullScreenSetting()
    {
        base.Label = "SETTING_FULLSCREEN";
        base.Options = new string[] { "SETTING_OFF", "SETTING_ON" };
        base.LocaliseOptions = true;
        base._defaultValue = 1;
        this.Load();
        this.Apply();
    }

    public override void Apply()
    {
        Screen.fullScreen = this.Value == 1;
        base.Apply();
    }
}
