using FMODUnity;

/// <summary>
/// A volume from 0 to 10 (full, the default) for one or more FMOD mixer buses.
/// </summary>
public class VolumeSetting : SettingInfo
{
    private string[] busPaths;

    public VolumeSetting(string label, string[] fmodBusPaths)
    {
        this.busPaths = fmodBusPaths;
        base.Label = label;
        base.Options = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
        base.LocaliseOptions = false;
        base._defaultValue = 10;
        this.Load();
        this.Apply();
    }

    public override void Apply()
    {
        foreach (string path in this.busPaths)
            RuntimeManager.GetBus(path).setVolume(this.Value / 10f);
        base.Apply();
    }
}
