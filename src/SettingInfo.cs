using System;
using UnityEngine;

/// <summary>
/// One player preference: an index into Options, stored in PlayerPrefs under its Label. Subclasses
/// set Label, Options and the default, then Load and Apply in their constructor, so each setting is
/// loaded and applied once per session when SettingsWardrobe builds it.
/// </summary>
public class SettingInfo
{
    public int Value { get; set; }
    /// <summary>
    /// Localisation key of the setting's name; also its PlayerPrefs key.
    /// </summary>
    public string Label { get; protected set; }
    public string[] Options { get; protected set; }
    /// <summary>
    /// Whether Options are localisation keys rather than text to show as it is.
    /// </summary>
    public bool LocaliseOptions { get; protected set; }

    protected int _defaultValue;

    /// <summary>
    /// Told after the setting is applied.
    /// </summary>
    public Action OnPreferenceChangedEvent;

    public virtual void Load()
    {
        this.Value = PlayerPrefs.GetInt(this.Label, this._defaultValue);
    }

    public virtual void Save()
    {
        PlayerPrefs.SetInt(this.Label, this.Value);
    }

    /// <summary>
    /// Puts Value into effect. The base only tells listeners; subclasses do their part, then call
    /// it.
    /// </summary>
    public virtual void Apply()
    {
        if (this.OnPreferenceChangedEvent != null)
            this.OnPreferenceChangedEvent();
    }

    /// <summary>
    /// Sets and applies the default value. Returns whether the value changed; saving is left to
    /// the caller.
    /// </summary>
    public bool ResetToDefault()
    {
        if (this.Value == this._defaultValue)
            return false;
        this.Value = this._defaultValue;
        this.Apply();
        return true;
    }
}
