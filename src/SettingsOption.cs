/*
 * Binds a SettingInfo to a multi-choice row through a private LittleMenu whose selection index is
 * the setting's value. Arrow clicks call the menu's Next or Previous. SetSettingToSelectedOption,
 * hooked to onSelectionChange, writes the index into the setting and refreshes the display. With
 * applyImmediately, a change is applied and saved at once; otherwise it waits until the row is
 * selected. lastAppliedValue holds the last saved value, so ApplyAndSave skips unchanged settings.
 */
using UnityEngine;

public class SettingsOption : SettingsButton
{
	public LittleMenu Menu { get; private set; }

	public SettingsOption(SettingInfo settingClass, bool wrapSelection, string selectionChangeSFX, bool applyImmediately = true)
	{
		this.setting = settingClass;
		this.applyImmediate = applyImmediately;
		this.Menu = new LittleMenu();
		this.Menu.selectionChangeSound = selectionChangeSFX;
		this.Menu.wrapSelection = wrapSelection;
		this.Menu.onSelectionChange += this.SetSettingToSelectedOption;
	}

	~SettingsOption()
	{
		this.Menu.onSelectionChange = null;
	}

	/// <summary>
	/// Resets the saved baseline to the setting's current value, so a later ApplyAndSave saves only
	/// changes made after this call.
	/// </summary>
	public void ReInit()
	{
		this.lastAppliedValue = this.setting.Value;
	}

	public override void Initialize(GameObject buttonPrefab, Transform parent)
	{
		base.Initialize(buttonPrefab, parent);
		this.settingUI = (SettingUI)this.buttonUI;
		this.settingUI.SetValueDontLocalise(!this.setting.LocaliseOptions);
		this.labelString = this.setting.Label;
		this.selectionChoices = this.setting.Options;
		this.Menu.currentSelection = this.setting.Value;
		this.lastAppliedValue = this.setting.Value;
		// Adds one command per option. With immediate apply each command is a no-op, because the
		// change was already saved. Otherwise choosing any option runs Select, which applies and
		// saves.
		for (int i = 0; i < this.selectionChoices.Length; i++)
		{
			if (this.applyImmediate)
			{
				this.Menu.menuCommands.Add(delegate()
				{
				});
			}
			else
			{
				this.Menu.menuCommands.Add(this.Select);
			}
		}
	}

	public void UpdateOptions()
	{
		if (!this.initialised)
		{
			return;
		}
		// Rebuilds the commands from scratch so their count matches the new option list; Refresh
		// uses that count to hide the right arrow at the last option.
		this.Menu.menuCommands.Clear();
		this.selectionChoices = this.setting.Options;
		this.Menu.currentSelection = this.setting.Value;
		for (int i = 0; i < this.selectionChoices.Length; i++)
		{
			if (this.applyImmediate)
			{
				this.Menu.menuCommands.Add(delegate()
				{
				});
			}
			else
			{
				this.Menu.menuCommands.Add(this.Select);
			}
		}
		this.Refresh();
	}

	public override void Refresh()
	{
		// The setting, not the menu, decides the selection: its value overwrites the menu's index
		// on every refresh.
		this.Menu.currentSelection = this.setting.Value;
		if (this.selectionChoices == null || this.selectionChoices.Length == 0)
		{
			Debug.LogWarning("selection choices null or 0 length for option" + this.labelString);
			return;
		}
		// An out-of-range value is warned of and the row shows the nearest option.
		if (this.Menu.currentSelection < 0 || this.Menu.currentSelection >= this.selectionChoices.Length)
		{
			Debug.LogWarning("menu current selection is out of bounds with " + this.Menu.currentSelection + " on " + this.labelString);
			// A value of 5 with three options is shown as index 2, while the setting itself stays
			// at 5.
			this.Menu.currentSelection = Mathf.Clamp(this.Menu.currentSelection, 0, this.selectionChoices.Length - 1);
		}
		this.settingUI.SetValue(this.selectionChoices[this.Menu.currentSelection]);
		this.settingUI.SetLabel(this.labelString);
		// Only non-wrapping lists hide arrows: the left arrow at index 0 and the right arrow at
		// the last command index.
		if (!this.Menu.wrapSelection)
		{
			this.settingUI.ShowLeftArrow(this.Menu.currentSelection != 0);
			this.settingUI.ShowRightArrow(this.Menu.currentSelection != this.Menu.menuCommands.Count - 1);
		}
		this.settingUI.Refresh();
	}

	protected override void OnButtonClicked(int delta)
	{
		if (delta == 0)
		{
			// A centre click goes to the menu's Select, which runs the chosen option's command,
			// instead of the base behaviour.
			this.Menu.Select();
			return;
		}
		if (delta > 0)
		{
			this.Menu.Next();
		}
		else if (delta < 0)
		{
			this.Menu.Previous();
		}
		this.Refresh();
	}

	public override void Select()
	{
		this.ApplyAndSave();
	}

	/// <summary>
	/// Saves only when the value differs from lastAppliedValue. For example, cycling from 1 to 2
	/// and back to 1 before selecting saves nothing.
	/// </summary>
	public void ApplyAndSave()
	{
		if (this.lastAppliedValue != this.setting.Value)
		{
			this.lastAppliedValue = this.setting.Value;
			Debug.Log("Saving setting " + this.setting.Label);
			this.setting.Apply();
			this.setting.Save();
		}
	}

	public void SetSettingToSelectedOption()
	{
		this.setting.Value = this.Menu.currentSelection;
		if (this.applyImmediate)
		{
			this.ApplyAndSave();
		}
		this.Refresh();
	}

	/// <summary>
	/// Saves only when ResetToDefault reports a change, then brings both the baseline and the menu
	/// selection to the reset value.
	/// </summary>
	public void ResetToDefault()
	{
		if (this.setting.ResetToDefault())
		{
			this.setting.Save();
			Debug.Log("Resetting " + this.setting.Label);
		}
		this.lastAppliedValue = this.setting.Value;
		this.Menu.SetCurrentSelection(this.setting.Value, false);
	}

	protected string[] selectionChoices;

	public SettingUI settingUI;

	private SettingInfo setting;

	private int lastAppliedValue;

	protected bool applyImmediate = true;
}
