/*
 * Plain settings row object, not a component. Initialize instantiates the button prefab and
 * subscribes to the ButtonUI's click and hover events. A centre click (delta 0) runs the row's
 * command and plays an optional FMOD sound. Subclasses override Select, Refresh and
 * OnButtonClicked to handle arrow deltas.
 */
using System;
using FMODUnity;
using UnityEngine;

public class SettingsButton : SettingsPadding
{
	public virtual void Refresh()
	{
		if (this.buttonUI)
		{
			this.buttonUI.SetLabel(this.labelString);
			this.buttonUI.Refresh();
		}
	}

	public override void SetHighlight(bool active)
	{
		this.buttonUI.SetHighlight(active, false);
	}

	public SettingsButton()
	{
	}

	public SettingsButton(string label, LittleMenu.MenuCommand command, string FMODselectEvent = "")
	{
		this.labelString = label;
		this.buttonCommand = command;
		this.selectSound = FMODselectEvent;
	}

	public override void Initialize(GameObject buttonPrefab, Transform parent)
	{
		// SetHighlight uses buttonUI without checking it, so Initialize must run before any
		// highlighting.
		this.buttonUI = UnityEngine.Object.Instantiate<GameObject>(buttonPrefab, parent, false).GetComponent<ButtonUI>();
		if (this.buttonUI == null)
		{
			Debug.LogError("Empty ButtonUI");
		}
		this.buttonUI.Initialize(this.labelString);
		this.buttonUI.OnButtonClickEvent += this.OnButtonClicked;
		this.buttonUI.OnButtonHoverChangedEvent += this.OnButtonHovered;
		this.initialised = true;
	}

	~SettingsButton()
	{
		this.buttonUI.OnButtonClickEvent -= this.OnButtonClicked;
		this.buttonUI.OnButtonHoverChangedEvent -= this.OnButtonHovered;
	}

	public virtual void Select()
	{
		// The sound plays only after a command has run; with no command, neither happens.
		if (this.buttonCommand != null)
		{
			this.buttonCommand();
			if (!string.IsNullOrEmpty(this.selectSound))
			{
				AudioManager.TriggerOneShotEvent(this.selectSound);
			}
		}
	}

	protected virtual void OnButtonClicked(int delta)
	{
		// Only delta 0 selects. Arrow deltas are ignored here and handled by subclasses such as
		// SettingsOption.
		if (delta == 0)
		{
			this.Select();
		}
	}

	protected void OnButtonHovered(bool state)
	{
		if (this.OnSettingHoveredEvent != null)
		{
			this.OnSettingHoveredEvent(state);
		}
	}

	public ButtonUI buttonUI;

	public LittleMenu.MenuCommand buttonCommand;

	public Action<bool> OnSettingHoveredEvent;

	[EventRef]
	public string selectSound;

	protected string labelString = "UNSET";
}
