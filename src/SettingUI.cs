/*
 * Extends a menu button with a value display and optional left and right arrow buttons for cycling
 * a setting. Arrow clicks are passed on through the inherited OnButtonClickEvent as -1 or +1,
 * which SettingsOption turns into previous or next. Hovering swaps an arrow's text between its
 * normal and hover strings. Handlers are attached to the arrow buttons in OnEnable and removed in
 * OnDisable, so a disabled row gets no arrow events.
 */
using TMPro;
using UnityEngine;

public class SettingUI : ButtonUI
{
	/// <summary>
	/// Caches the value and pushes it to the LocalizedText; in this class, this is the only way the
	/// displayed value changes.
	/// </summary>
	protected void UpdateValueVisuals(string value)
	{
		this.settingValue = value;
		this.valueText.ChangeText(this.settingValue);
	}

	/// <summary>
	/// Toggles click repeat on whichever arrow buttons are assigned and skips any that are missing.
	/// </summary>
	public void SetMouseRepeat(bool active)
	{
		if (this.mouseButtonLeft)
		{
			this.mouseButtonLeft.RepeatClick = active;
		}
		if (this.mouseButtonRight)
		{
			this.mouseButtonRight.RepeatClick = active;
		}
	}

	public void SetValue(string value)
	{
		this.settingValue = value;
		this.UpdateValueVisuals(value);
	}

	/// <summary>
	/// Keeps the arrow buttons' interactable state in step with the row's own state.
	/// </summary>
	public override void SetInteractable(bool state)
	{
		base.SetInteractable(state);
		if (this.mouseButtonLeft)
		{
			this.mouseButtonLeft.SetInteractable(state);
		}
		if (this.mouseButtonRight)
		{
			this.mouseButtonRight.SetInteractable(state);
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (this.mouseButtonLeft)
		{
			this.mouseButtonLeft.OnClickEvent += this.OnClickLeftArrow;
			this.mouseButtonLeft.OnHoverChangeEvent += this.OnHoverOverLeftArrow;
		}
		if (this.mouseButtonRight)
		{
			this.mouseButtonRight.OnClickEvent += this.OnClickRightArrow;
			this.mouseButtonRight.OnHoverChangeEvent += this.OnHoverOverRightArrow;
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (this.mouseButtonLeft)
		{
			this.mouseButtonLeft.OnClickEvent -= this.OnClickLeftArrow;
			this.mouseButtonLeft.OnHoverChangeEvent -= this.OnHoverOverLeftArrow;
		}
		if (this.mouseButtonRight)
		{
			this.mouseButtonRight.OnClickEvent -= this.OnClickRightArrow;
			this.mouseButtonRight.OnHoverChangeEvent -= this.OnHoverOverRightArrow;
		}
	}

	/// <summary>
	/// Sends -1 only while this component is active and enabled and has a listener, so clicks on a
	/// hidden row change nothing.
	/// </summary>
	public void OnClickLeftArrow()
	{

		if (this.isActiveAndEnabled && this.OnButtonClickEvent != null)
		{
			this.OnButtonClickEvent(-1);
		}
	}

	public void OnClickRightArrow()
	{
		if (this.isActiveAndEnabled && this.OnButtonClickEvent != null)
		{
			this.OnButtonClickEvent(1);
		}
	}

	public void OnHoverOverLeftArrow(bool isHovering)
	{
		if (isHovering)
		{
			this.leftArrowTextMesh.text = this.leftHoverString;
			return;
		}
		this.leftArrowTextMesh.text = this.leftNormalString;
	}

	public void OnHoverOverRightArrow(bool isHovering)
	{
		if (isHovering)
		{
			this.rightArrowTextMesh.text = this.rightHoverString;
			return;
		}
		this.rightArrowTextMesh.text = this.rightNormalString;
	}

	/// <summary>
	/// Hides the whole arrow object, not just its text; SettingsOption does this at the ends of a
	/// non-wrapping list.
	/// </summary>
	public void ShowLeftArrow(bool active)
	{
		if (this.leftArrowTextMesh != null)
		{
			this.leftArrowTextMesh.gameObject.SetActive(active);
		}
	}

	public void ShowRightArrow(bool active)
	{
		if (this.rightArrowTextMesh != null)
		{
			this.rightArrowTextMesh.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// Turning localization off also sets specialCaseTransfer, but turning it back on leaves that
	/// flag as it was.
	/// </summary>
	public void SetValueDontLocalise(bool dontLOC)
	{
		this.valueText.dontLocalize = dontLOC;
		if (dontLOC)
		{
			this.valueText.specialCaseTransfer = true;
		}
	}

	/// <summary>
	/// Refreshes the listed strikethroughs after the base button has refreshed.
	/// </summary>
	public override void Refresh()
	{
		base.Refresh();
		for (int i = 0; i < this.refreshOnlyStrikethroughs.Length; i++)
		{
			this.refreshOnlyStrikethroughs[i].Refresh();
		}
	}

	[SerializeField]
	protected LocalizedText valueText;

	[SerializeField]
	private Strikethrough[] refreshOnlyStrikethroughs;

	[SerializeField]
	private TextMeshPro leftArrowTextMesh;

	[SerializeField]
	private TextMeshPro rightArrowTextMesh;

	[SerializeField]
	private MouseableButton mouseButtonLeft;

	[SerializeField]
	private MouseableButton mouseButtonRight;

	/// <summary>
	/// TextMeshPro rich text: a negative space tag pulls two chevrons together, so the arrow looks
	/// doubled while hovered.
	/// </summary>
	[SerializeField]
	private string leftHoverString = "<<space=-0.25><";

	[SerializeField]
	private string rightHoverString = "><space=-0.25>>";

	[SerializeField]
	private string leftNormalString = "<";

	[SerializeField]
	private string rightNormalString = ">";

	private string settingValue;
}
