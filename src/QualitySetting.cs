/*
 * Offers Unity's quality level names as options, defaulting to the level active at construction,
 * then loads the stored index and applies it.
 */
using UnityEngine;

/// <summary>
/// The graphics quality level; post-processing follows it.
/// </summary>
public class QualitySetting : SettingInfo
{
    public QualitySetting()
    {
        base.Label = "SETTING_QUALITY";
        base.Options = QualitySettings.names;
        base.LocaliseOptions = false;
        base._defaultValue = QualitySettings.GetQualityLevel();
        this.Load();
        this.Apply();
    }

    public override void Apply()
    {
        // Passing true also applies the expensive changes at once.
        QualitySettings.SetQualityLevel(this.Value, true);
        PostProcessingManager.Refresh();
        base.Apply();
    }
}
