/*
 * Data asset that holds glyph text for keyboard keys, mouse buttons and four controller families,
 * and returns the glyph for a requested input wrapped in openingTag and closingTag. A caller names
 * a controller family and a button type. GetControllerStrings picks that family's
 * ControllerStrings, and its GetString picks the field. Keyboard lookups scan keyboardStrings in
 * order, mouse lookups match three fixed button names, and special cases match element names
 * without regard to case. A lookup that finds nothing returns an untagged empty string.
 */
using System;
using Rewired;
using UnityEngine;

[CreateAssetMenu(fileName = "ControllerGlyphSet", menuName = "GooseData/ControllerGlyphSet", order = 1)]
public class ControllerGlyphSet : ScriptableObject
{
	/// <summary>
	/// Returns the first mapping whose keyCode matches, so a duplicate key later in the array is
	/// never reached. A matching entry is tagged even if its glyph text is empty.
	/// </summary>
	public string GetKeyboardGlyph(KeyboardKeyCode keyCode)
	{
		for (int i = 0; i < this.keyboardStrings.Length; i++)
		{
			if (this.keyboardStrings[i].keyCode == keyCode)
			{
				return this.TaggedString(this.keyboardStrings[i].glyphCharacter);
			}
		}
		return "";
	}

	/// <summary>
	/// Only "Button 0", "Button 1" and "Button 2" map to the left, right and middle glyphs. A null
	/// name or any other name leaves the glyph empty.
	/// </summary>
	public string GetMouseGlyph(string mouseButtonName)
	{
		string glyph = "";
		if (mouseButtonName != null)
		{
			if (mouseButtonName != "Button 0")
			{
				if (mouseButtonName != "Button 1")
				{
					if (mouseButtonName == "Button 2")
					{
						glyph = this.mouseStrings.middleButton;
					}
				}
				else
				{
					glyph = this.mouseStrings.rightButton;
				}
			}
			else
			{
				glyph = this.mouseStrings.leftButton;
			}
		}
		// Blank results skip tagging, so the caller gets the blank text itself rather than bare
		// tags.
		if (string.IsNullOrWhiteSpace(glyph))
		{
			return glyph;
		}
		return this.TaggedString(glyph);
	}

	/// <summary>
	/// A blank entry yields either an empty string or, with useFallbackString, the button type's
	/// enum name in upper case (FaceLeft gives "FACELEFT"). Neither result is tagged.
	/// </summary>
	public string GetGlyph(ControllerText.ControllerGlyphType controllerType, ControllerText.ButtonType buttonType, bool useFallbackString = false)
	{
		ControllerGlyphSet.ControllerStrings controllerStrings = this.GetControllerStrings(controllerType);
		if (string.IsNullOrWhiteSpace(controllerStrings.GetString(buttonType)))
		{
			if (useFallbackString)
			{
				return buttonType.ToString().ToUpper();
			}
			return "";
		}
		else
		{
			
			return this.TaggedString(controllerStrings.GetString(buttonType));
		}
	}

	/// <summary>
	/// Upper-cases both names before comparing, so "start" matches "Start". The first match wins
	/// and its glyph is tagged.
	/// </summary>
	public string CheckForSpecialCaseGlyph(ControllerText.ControllerGlyphType controllerType, string elementName)
	{
		ControllerGlyphSet.ControllerStrings controllerStrings = this.GetControllerStrings(controllerType);
		if (controllerStrings.specialCases.Length == 0)
		{
			return "";
		}
		for (int i = 0; i < controllerStrings.specialCases.Length; i++)
		{
			if (elementName.ToUpper() == controllerStrings.specialCases[i].buttonName.ToUpper())
			{
				return this.TaggedString(controllerStrings.specialCases[i].buttonGlyph);
			}
		}
		return "";
	}

	/// <summary>
	/// String concatenation treats a null tag as empty, so an unset tag adds nothing.
	/// </summary>
	private string TaggedString(string baseString)
	{
		return this.openingTag + baseString + this.closingTag;
	}

	/// <summary>
	/// Switch, PS4 and XboxOne map to their own sets. KeyboardMouse logs a warning and, like any
	/// unlisted value, falls through to xboxStrings.
	/// </summary>
	private ControllerGlyphSet.ControllerStrings GetControllerStrings(ControllerText.ControllerGlyphType controllerType)
	{
		switch (controllerType)
		{
		case ControllerText.ControllerGlyphType.Switch:
			return this.switchStrings;
		case ControllerText.ControllerGlyphType.PS4:
			return this.ps4Strings;
		case ControllerText.ControllerGlyphType.XboxOne:
			return this.xboxOneStrings;
		case ControllerText.ControllerGlyphType.KeyboardMouse:
			Debug.LogWarning("keyboard shouldn't use controller strings, using xbox as fallback");
			break;
		}
		return this.xboxStrings;
	}

	public string openingTag;

	public string closingTag;

	[SerializeField]
	public ControllerGlyphSet.ControllerStrings xboxStrings;

	[SerializeField]
	public ControllerGlyphSet.ControllerStrings xboxOneStrings;

	[SerializeField]
	public ControllerGlyphSet.ControllerStrings ps4Strings;

	[SerializeField]
	public ControllerGlyphSet.ControllerStrings switchStrings;

	[SerializeField]
	public ControllerGlyphSet.KeyboardGlyphMapping[] keyboardStrings;

	[SerializeField]
	public ControllerGlyphSet.MouseStrings mouseStrings;

	[Serializable]
	public struct ControllerStrings
	{
		public string faceLeft;

		public string faceRight;

		public string faceUp;

		public string faceDown;

		public string triggerLeft;

		public string triggerRight;

		public string start;

		public string select;

		public string dpadLeft;

		public string dpadRight;

		public string dpadUp;

		public string dpadDown;

		public string shoulderLeft;

		public string shoulderRight;

		public string stickLeftButton;

		public string stickLeft;

		public string stickLeftUp;

		public string stickLeftDown;

		public string stickLeftLeft;

		public string stickLeftRight;

		public string stickRightButton;

		public string stickRight;

		public string stickRightUp;

		public string stickRightDown;

		public string stickRightLeft;

		public string stickRightRight;

		/// <summary>
		/// Name-keyed overrides, read only by CheckForSpecialCaseGlyph and never by GetString.
		/// </summary>
		public ControllerGlyphSet.SpecialCaseGlyph[] specialCases;

		/// <summary>
		/// Stick directions map by axis sign, so positive Y is up and negative X is left. Unlisted
		/// button types return an empty string, which GetGlyph treats as a missing glyph.
		/// </summary>
		public string GetString(ControllerText.ButtonType buttonType)
		{
			switch (buttonType)
			{
			case ControllerText.ButtonType.FaceLeft:
				return this.faceLeft;
			case ControllerText.ButtonType.FaceRight:
				return this.faceRight;
			case ControllerText.ButtonType.FaceUp:
				return this.faceUp;
			case ControllerText.ButtonType.FaceDown:
				return this.faceDown;
			case ControllerText.ButtonType.DpadUp:
				return this.dpadUp;
			case ControllerText.ButtonType.DpadLeft:
				return this.dpadLeft;
			case ControllerText.ButtonType.DpadRight:
				return this.dpadRight;
			case ControllerText.ButtonType.DpadDown:
				return this.dpadDown;
			case ControllerText.ButtonType.TriggerLeft:
				return this.triggerLeft;
			case ControllerText.ButtonType.TriggerRight:
				return this.triggerRight;
			case ControllerText.ButtonType.ShoulderLeft:
				return this.shoulderLeft;
			case ControllerText.ButtonType.ShoulderRight:
				return this.shoulderRight;
			case ControllerText.ButtonType.Start:
				return this.start;
			case ControllerText.ButtonType.Select:
				return this.select;
			case ControllerText.ButtonType.LeftStickYPos:
				return this.stickLeftUp;
			case ControllerText.ButtonType.LeftStickYNeg:
				return this.stickLeftDown;
			case ControllerText.ButtonType.LeftStickXNeg:
				return this.stickLeftLeft;
			case ControllerText.ButtonType.LeftStickXPos:
				return this.stickLeftRight;
			case ControllerText.ButtonType.RightStickYPos:
				return this.stickRightUp;
			case ControllerText.ButtonType.RightStickYNeg:
				return this.stickRightDown;
			case ControllerText.ButtonType.RightStickXNeg:
				return this.stickRightLeft;
			case ControllerText.ButtonType.RightStickXPos:
				return this.stickRightRight;
			case ControllerText.ButtonType.LeftStickButton:
				return this.stickLeftButton;
			case ControllerText.ButtonType.RightStickButton:
				return this.stickRightButton;
			case ControllerText.ButtonType.LeftStick:
				return this.stickLeft;
			case ControllerText.ButtonType.RightStick:
				return this.stickRight;
			default:
				return "";
			}
		}
	}

	[Serializable]
	public struct KeyboardGlyphMapping
	{
		public string name;

		public KeyboardKeyCode keyCode;

		public string glyphCharacter;
	}

	[Serializable]
	public struct MouseStrings
	{
		public string leftButton;

		public string rightButton;

		public string middleButton;
	}

	[Serializable]
	public struct SpecialCaseGlyph
	{
		public string buttonName;

		public string buttonGlyph;
	}
}
