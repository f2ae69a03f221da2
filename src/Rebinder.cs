/*
 * Wraps Rewired InputMapper listeners to capture one new binding for a menu row, and offers
 * helpers that delete bindings. StartRebind switches ControllerManager to rebind mode and starts
 * one listener on the joystick page or two, keyboard and mouse, on the other. Whichever listener
 * maps input or stops first ends in FinishRebind, which stops both, restores UI mode and raises
 * onRebindFinishedEvent. While listening, OnIsElementAllowed filters out reserved elements and the
 * other page's devices, and OnConflictFound deletes clashing bindings before the new one is added.
 */
using System;
using System.Collections.Generic;
using Rewired;
using UnityEngine;

public class Rebinder
{
    /// <summary>
    /// Raised with true after a mapping and false after a stop, timeout, disconnect or cancel.
    /// </summary>
    public Action<bool> onRebindFinishedEvent;
    public Action onDisallowedElementPressed;
    /// <summary>
    /// Lets FinishRebind run once: it is cleared before the listeners are stopped, so stop events
    /// that follow return early.
    /// </summary>
    public bool IsBinding { get; private set; }
    private Rebinder.RebindType rebindType;
    /// <summary>
    /// inputMapper serves the pad on the joystick page and the mouse on the other page;
    /// keyboardInputMapper serves only the keyboard.
    /// </summary>
    private InputMapper inputMapper = new InputMapper();
    private InputMapper keyboardInputMapper = new InputMapper();
    private InputMapper.ConflictFoundEventData conflictFoundEventData;
    private Controller bindJoystick;
    private RebindableMenuOption rebindOption;
    /// <summary>
    /// Written by OnIsElementAllowed; StartRebind resets the index to -1 at each start.
    /// </summary>
    private int lastDisallowedElementIndex = -1;
    private Pole lastDisallowedAxisPole = Pole.Negative;
    private const string categoryName = "Default";
    private const string layoutName = "Default";
    private const int layoutId = 0;
    private const int UNSET = -1;
    private Player player;

    /// <summary>
    /// If Rewired is not ready, only the type is stored: no listener options, handlers or player
    /// are set up.
    /// </summary>
    public Rebinder(Rebinder.RebindType rebindControllerType)
    {
        this.rebindType = rebindControllerType;
        if (!ReInput.isReady)
            return;
        // Both listeners give up after 5 seconds, which ends in OnStopped and a failed rebind.
        this.inputMapper.options.timeout = 5f;
        this.keyboardInputMapper.options.timeout = 5f;
        // Mouse movement axes are ignored, so moving the mouse is not captured as a binding.
        this.inputMapper.options.ignoreMouseXAxis = true;
        this.inputMapper.options.ignoreMouseYAxis = true;
        // A modifier key such as Shift may be bound alone, but key-plus-modifier combinations are
        // not accepted.
        this.keyboardInputMapper.options.allowKeyboardModifierKeyAsPrimary = true;
        this.keyboardInputMapper.options.allowKeyboardKeysWithModifiers = false;
        ReInput.ControllerPreDisconnectEvent += this.OnControllerPreDisconnect;
        this.inputMapper.InputMappedEvent += this.OnInputMapped;
        this.inputMapper.StoppedEvent += this.OnStopped;
        this.inputMapper.ConflictFoundEvent += this.OnConflictFound;
        this.inputMapper.options.isElementAllowedCallback = this.OnIsElementAllowed;
        this.keyboardInputMapper.InputMappedEvent += this.OnInputMapped;
        this.keyboardInputMapper.StoppedEvent += this.OnStopped;
        this.keyboardInputMapper.ConflictFoundEvent += this.OnConflictFound;
        this.keyboardInputMapper.options.isElementAllowedCallback = this.OnIsElementAllowed;
        this.player = BaseManager.instance.player;
    }

    /// <summary>
    /// Runs on garbage collection: stops both listeners, removes their handlers and drops the
    /// disconnect subscription.
    /// </summary>
    ~Rebinder()
    {
        this.inputMapper.Stop();
        this.keyboardInputMapper.Stop();
        this.inputMapper.RemoveAllEventListeners();
        this.keyboardInputMapper.RemoveAllEventListeners();
        ReInput.ControllerPreDisconnectEvent -= this.OnControllerPreDisconnect;
    }

    /// <summary>
    /// Gathers every binding of the action from the pad's Default map, or from the Default maps of
    /// keyboard 0 and mouse 0, then deletes those matching range. Example: Negative deletes only
    /// bindings contributing Negative, so clearing Left keeps Right; Full deletes all of them.
    /// </summary>
    public void ClearAction(
      Controller controller,
      int actionID,
      AxisRange range)
    {
        ReInput.mapping.GetAction(actionID);
        List<ActionElementMap> actionElementMapList = new List<ActionElementMap>();
        if (this.rebindType == RebindType.Joystick)
        {
            ControllerMap map = this.player.controllers.maps.GetMap(ControllerType.Joystick, controller.id, "Default", "Default");
            actionElementMapList.AddRange(map.GetElementMapsWithAction(actionID));
        }
        else
        {
            ControllerMap map = this.player.controllers.maps.GetMap(ControllerType.Keyboard, 0, "Default", "Default");
            actionElementMapList.AddRange(map.GetElementMapsWithAction(actionID));
            map = this.player.controllers.maps.GetMap(ControllerType.Mouse, 0, "Default", "Default");
            actionElementMapList.AddRange(map.GetElementMapsWithAction(actionID));
        }
        for (int index = 0; index < actionElementMapList.Count; ++index)
        {
            if (range == AxisRange.Full || actionElementMapList[index].axisContribution == Pole.Positive && range == AxisRange.Positive || (actionElementMapList[index].axisContribution == Pole.Negative && range == AxisRange.Negative))
                actionElementMapList[index].controllerMap.DeleteElementMap(actionElementMapList[index].id);
        }
    }

    /// <summary>
    /// Rebind mode is set before listening starts and FinishRebind switches back. The joystick page
    /// binds the full axis range; the keyboard page passes the row's range to both listeners, so a
    /// direction row binds one half of its axis.
    /// </summary>
    public void StartRebind(RebindableMenuOption rebindable, Controller controller)
    {
        this.rebindOption = rebindable;
        this.bindJoystick = null;
        this.lastDisallowedElementIndex = -1;
        ControllerManager.SetModeRebind();
        this.IsBinding = true;
        if (this.rebindType == RebindType.Joystick)
        {
            this.bindJoystick = controller;
            this.inputMapper.Start(this.GetContext(ControllerType.Joystick, controller, this.rebindOption.action, AxisRange.Full));
        }
        else
        {
            this.keyboardInputMapper.Start(this.GetContext(ControllerType.Keyboard, controller, this.rebindOption.action, this.rebindOption.axisRange));
            this.inputMapper.Start(this.GetContext(ControllerType.Mouse, controller, this.rebindOption.action, this.rebindOption.axisRange));
        }
    }

    /// <summary>
    /// Targets the Default map: keyboard and mouse use the player's controller 0 of that type and
    /// ignore the joystick argument, while joystick and custom use the passed controller and set no
    /// actionRange. With actionElementMapToReplace null, a mapping is added rather than swapped in.
    /// </summary>
    public InputMapper.Context GetContext(
      ControllerType controllerType,
      Controller joystick,
      int action,
      AxisRange range = AxisRange.Full)
    {
        InputMapper.Context context = new InputMapper.Context();
        context.actionId = action;
        context.actionElementMapToReplace = null;
        switch (controllerType)
        {
            case ControllerType.Keyboard:
            case ControllerType.Mouse:
                Controller controller = this.player.controllers.GetController(controllerType, 0);
                context.actionRange = range;
                context.controllerMap = this.player.controllers.maps.GetMap(controller.type, controller.id, "Default", "Default");
                break;
            case ControllerType.Joystick:
            case ControllerType.Custom:
                context.controllerMap = this.player.controllers.maps.GetMap(joystick.type, joystick.id, "Default", "Default");
                break;
        }
        return context;
    }

    /// <summary>
    /// Cancels listening only when the pad being bound disconnects; stopping the listener leads to
    /// OnStopped and a failed finish.
    /// </summary>
    private void OnControllerPreDisconnect(ControllerStatusChangedEventArgs args)
    {
        if (!this.IsBinding)
            return;
        Controller controller = args.controller;
        if (controller == null)
            return;
        if (controller != this.bindJoystick)
            return;
        Debug.Log("Rebind Cancelled");
        this.inputMapper.Stop();
    }

    /// <summary>
    /// The row swaps in the new binding before FinishRebind runs, because FinishRebind clears
    /// rebindOption.
    /// </summary>
    private void OnInputMapped(InputMapper.InputMappedEventData data)
    {
        this.rebindOption.ReplaceOldMaps(data.actionElementMap);
        this.FinishRebind(true);
    }

    private void OnStopped(InputMapper.StoppedEventData data)
    {
        this.FinishRebind(false);
    }

    private void FinishRebind(bool success)
    {
        if (!this.IsBinding)
            return;
        this.IsBinding = false;
        Debug.Log("Finishing Rebind");
        this.keyboardInputMapper.Stop();
        this.inputMapper.Stop();
        ControllerManager.SetModeUI();
        this.rebindOption = null;
        this.bindJoystick = null;
        if (this.onRebindFinishedEvent == null)
            return;
        this.onRebindFinishedEvent(success);
    }

    public void CancelBind()
    {
        if (!this.IsBinding)
            return;
        this.FinishRebind(false);
    }

    /// <summary>
    /// Deletes each conflicting binding of another action, and bindings of the same action only
    /// when their axis range differs, then always answers Add so the new binding is kept. Example:
    /// binding a key to Grab while Honk uses it removes Honk's binding.
    /// </summary>
    private void OnConflictFound(InputMapper.ConflictFoundEventData data)
    {
        this.conflictFoundEventData = data;
        if (data.conflicts.Count > 0)
        {
            for (int index = 0; index < data.conflicts.Count; ++index)
            {
                if (data.conflicts[index].elementMap.actionId != data.assignment.action.id)
                {
                    data.conflicts[index].controllerMap.DeleteElementMap(data.conflicts[index].elementMapId);
                }
                else
                {
                    if (data.conflicts[index].elementMap.axisRange != data.assignment.axisRange)
                        data.conflicts[index].controllerMap.DeleteElementMap(data.conflicts[index].elementMapId);
                }
            }
        }
        this.conflictFoundEventData.responseCallback(InputMapper.ConflictResponse.Add);
    }

    /// <summary>
    /// Rejects any element found in the controller's first map of category 7, and for a pad also
    /// category 10 when it uses the right stick, else 9. A rejected non-axis element raises
    /// onDisallowedElementPressed; axes are rejected silently. Then the joystick page refuses
    /// keyboard and mouse, and the other page accepts only those.
    /// </summary>
    private bool OnIsElementAllowed(ControllerPollingInfo info)
    {
        List<ControllerMap> reservedMaps = new List<ControllerMap>();
        ControllerMap firstMapInCategory = BaseManager.instance.player.controllers.maps.GetFirstMapInCategory(info.controller, 7);
        if (firstMapInCategory != null)
            reservedMaps.Add(firstMapInCategory);
        if (info.controllerType == ControllerType.Joystick)
        {
            if (SettingsWardrobe.UseRightStick(info.controller as Joystick))
            {
                ControllerMap map = BaseManager.instance.player.controllers.maps.GetFirstMapInCategory(info.controller, 10);
                if (map != null)
                    reservedMaps.Add(map);
            }
            else
            {
                ControllerMap map = BaseManager.instance.player.controllers.maps.GetFirstMapInCategory(info.controller, 9);
                if (map != null)
                    reservedMaps.Add(map);
            }
        }
        for (int index = 0; index < reservedMaps.Count; ++index)
        {
            if (reservedMaps[index].ContainsElementIdentifier(info.elementIdentifierId))
            {
                if (info.elementType != ControllerElementType.Axis)
                {
                    this.lastDisallowedAxisPole = info.axisPole;
                    Action disallowedElementPressed = this.onDisallowedElementPressed;
                    if (disallowedElementPressed != null)
                        disallowedElementPressed();
                }
                this.lastDisallowedElementIndex = info.elementIndex;
                return false;
            }
        }
        if (this.rebindType == RebindType.Joystick)
        {
            if (info.controllerType == ControllerType.Keyboard || info.controllerType == ControllerType.Mouse)
                return false;
        }
        else
        {
            if (info.controllerType != ControllerType.Keyboard && info.controllerType != ControllerType.Mouse)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Deletes every Default-map binding on an element the stick map also uses, returning whether
    /// any were deleted; returns false with no pad, no Default map or no stick map. Example: if the
    /// stick map uses element X and Default has two bindings on X, both IDs are collected and
    /// deleted, returning true.
    /// </summary>
    public bool RemoveStickConflicts(int stickMapCatID, Controller controller)
    {
        if (BaseManager.instance.player.controllers.joystickCount == 0)
            return false;
        Player.ControllerHelper.MapHelper maps = BaseManager.instance.player.controllers.maps;
        ControllerMap defaultMap = maps.GetMap(controller, "Default", "Default");
        if (defaultMap == null)
            return false;
        IList<ActionElementMap> defaultElementMaps = defaultMap.AllMaps;
        ControllerMap stickMap = maps.GetMap(controller, stickMapCatID, 0);
        if (stickMap == null)
            return false;
        IList<ActionElementMap> stickElementMaps = stickMap.AllMaps;
        List<int> elementMapIdsToDelete = new List<int>();
        for (int stickIndex = 0; stickIndex < stickElementMaps.Count; ++stickIndex)
        {
            if (defaultMap.ContainsElementIdentifier(stickElementMaps[stickIndex].elementIdentifierId))
            {
                for (int defaultIndex = 0; defaultIndex < defaultElementMaps.Count; ++defaultIndex)
                {
                    if (stickElementMaps[stickIndex].elementIdentifierId == defaultElementMaps[defaultIndex].elementIdentifierId)
                        elementMapIdsToDelete.Add(defaultElementMaps[defaultIndex].id);
                }
            }
        }
        // Deletion happens after both loops, so defaultElementMaps is not changed while it is
        // being scanned.
        for (int index = 0; index < elementMapIdsToDelete.Count; ++index)
            defaultMap.DeleteElementMap(elementMapIdsToDelete[index]);
        if (elementMapIdsToDelete.Count > 0)
            return true;
        return false;
    }

    /// <summary>
    /// Joystick binds on the active pad; KeyboardMouse binds on the keyboard and mouse together.
    /// </summary>
    public enum RebindType
    {
        Joystick,
        KeyboardMouse,
    }
}
