/*
 * Per-controller setting that chooses whether movement uses the left or the right stick. Each
 * joystick's choice is stored in a dictionary keyed by its RebindDataManager save name and saved
 * as a preference under the label joined to that name. A choice takes effect by enabling or
 * disabling the player's maps identified by 8, 9 and 10. The constructor subscribes to controller
 * connection, so a newly connected joystick loads and applies its stored choice. It then loads
 * every joystick already present.
 */
using FMODUnity;
using Rewired;
using Rewired.Data;
using System.Collections.Generic;

public class SwapMoveStickSetting : SettingInfo
{
	public const int LEFT_STICK_OPTION = 0;
	public const int RIGHT_STICK_OPTION = 1;
	
	private Dictionary<string, int> hardwareSwapDictionary = new Dictionary<string, int>();
	
	public SwapMoveStickSetting()
	{
		base.Label = "REBIND_MOVE_STICK";
		base.Options = new string[2] { "REBIND_LEFT_STICK","REBIND_RIGHT_STICK" };
		base.LocaliseOptions = true;
		base._defaultValue = LEFT_STICK_OPTION;
		ReInput.ControllerConnectedEvent += this.OnControllerConnected;
		this.Load();
	}


	~SwapMoveStickSetting()
	{
		ReInput.ControllerConnectedEvent -= this.OnControllerConnected;
	}

	public void SetValue(Rewired.Controller controller, int value)
	{
		string controllerSaveName = RebindDataManager.GetControllerSaveName(controller);
		this.SetValue(controllerSaveName, value);
	}

	/// <summary>
	/// Inserts or overwrites, so each save name holds exactly one value.
	/// </summary>
	public void SetValue(string saveName, int value)
	{
		if (this.hardwareSwapDictionary.ContainsKey(saveName))
		{
			this.hardwareSwapDictionary[saveName] = value;
			return;
		}
		this.hardwareSwapDictionary.Add(saveName, value);
	}

	/// <summary>
	/// An unknown controller gets the default (left stick) and is not added to the dictionary.
	/// </summary>
	public int GetValue(Rewired.Controller controller)
	{
		string controllerSaveName = RebindDataManager.GetControllerSaveName(controller);
		if (this.hardwareSwapDictionary.ContainsKey(controllerSaveName))
		{
			return this.hardwareSwapDictionary[controllerSaveName];
		}
		return this._defaultValue;
	}

	/// <summary>
	/// Reapplies every connected joystick's stored choice and then notifies preference listeners;
	/// unlike Save, it writes nothing to storage.
	/// </summary>
	public void ManualApply()
	{

		Controller[] controllers = ReInput.controllers.GetControllers(ControllerType.Joystick);
		if (controllers == null)
		{
			return;
		}
		// The loop starts at LEFT_STICK_OPTION, which is 0, so every controller is visited.
		for (int i = LEFT_STICK_OPTION; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				this.ApplyToController(controllers[i]);
			}
		}
		if (this.OnPreferenceChangedEvent != null)
		{
			this.OnPreferenceChangedEvent();
		}
	}

	public void ResetToDefault(Rewired.Controller controller)
	{
		if (controller == null)
		{
			return;
		}
		this.SetValue(controller, this._defaultValue);
		this.ManualApply();
	}

	/// <summary>
	/// Writes every remembered controller, including ones no longer connected, because entries are
	/// never removed from the dictionary.
	/// </summary>
	public override void Save()
	{
		foreach (KeyValuePair<string, int> keyValuePair in this.hardwareSwapDictionary)
		{
			SettingsWardrobe.SavePreference(base.Label + keyValuePair.Key, keyValuePair.Value);
			UnityEngine.Debug.Log("Saving right left stick vlaues for " + keyValuePair.Key + " to " + keyValuePair.Value);
		}
	}

	/// <summary>
	/// Replaces the base load by loading and applying each connected joystick in turn.
	/// </summary>
	public override void Load()
	{
		Controller[] controllers = ReInput.controllers.GetControllers(ControllerType.Joystick);
		if (controllers == null)
		{
			return;
		}
		for (int i = LEFT_STICK_OPTION; i < controllers.Length; i++)
		{
			if (controllers[i] != null)
			{
				this.Load(RebindDataManager.GetControllerSaveName(controllers[i]));
				this.ApplyToController(controllers[i]);
			}
		}
	}

	/// <summary>
	/// A missing preference yields the default, and that default is still stored in the dictionary.
	/// </summary>
	public void Load(string saveName)
	{
		int value = SettingsWardrobe.LoadPreference(base.Label + saveName, this._defaultValue);
		this.SetValue(saveName, value);
	}

	/// <summary>
	/// Ignores non-joystick devices such as keyboards.
	/// </summary>
	private void OnControllerConnected(ControllerStatusChangedEventArgs args)
	{
		if (args.controllerType != ControllerType.Joystick)
		{
			return;
		}
		this.Load(RebindDataManager.GetControllerSaveName(args.controller));
		this.ApplyToController(args.controller);
	}

	private void ApplyToController(Rewired.Controller controller)
	{
		// The right stick enables maps 8 and 10 and disables 9; the left stick does the reverse.
		bool useRight = this.GetValue(controller) == SwapMoveStickSetting.RIGHT_STICK_OPTION;
		Player.ControllerHelper.MapHelper maps = BaseManager.instance.player.controllers.maps;
		maps.SetMapsEnabled(useRight, controller, 8);
		maps.SetMapsEnabled(!useRight, controller, 9);
		maps.SetMapsEnabled(useRight, controller, 10);
	}
}
