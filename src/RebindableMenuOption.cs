using System.Collections.Generic;
using Rewired;

/// <summary>
/// Rebind menu row for one action (or one half of an axis action): it shows the action's name and
/// its current bindings, on the active joystick or on keyboard and mouse.
/// </summary>
public class RebindableMenuOption : SettingsButton
{
    public int action;
    public AxisRange axisRange;
    public bool keyboardMouse;

    /// <summary>
    /// True while Select runs the row's command, which is the menu starting the capture.
    /// </summary>
    private bool selecting;

    public RebindableMenuOption(int actionId, string locKey) : this(actionId, locKey, false)
    {
    }

    public RebindableMenuOption(int actionId, string locKey, bool keyboardMouse) : this(actionId, locKey, keyboardMouse, AxisRange.Full)
    {
    }

    public RebindableMenuOption(int actionId, string locKey, bool keyboardMouse, AxisRange axisRange)
    {
        this.action = actionId;
        this.labelString = locKey;
        this.keyboardMouse = keyboardMouse;
        this.axisRange = axisRange;
    }

    public override void Select()
    {
        this.selecting = true;
        base.Select();
        this.selecting = false;
    }

    /// <summary>
    /// Called by the menu once it has started the capture: the row shows that it waits for input.
    /// Called from elsewhere (a RemapButton click), it selects the row, so the menu starts the
    /// capture and calls back here.
    /// </summary>
    public void StartToRebind()
    {
        if (!this.selecting && this.buttonCommand != null)
        {
            this.Select();
            return;
        }
        if (this.buttonUI)
            this.buttonUI.SetLabel(LocalizationManager.GetLocalizedValue(this.labelString) + ": ...");
    }

    public override void Refresh()
    {
        if (!this.buttonUI)
            return;
        List<string> names = new List<string>();
        foreach (ActionElementMap map in this.GetMaps())
            names.Add(map.elementIdentifierName);
        this.buttonUI.SetLabel(LocalizationManager.GetLocalizedValue(this.labelString) + ": " + string.Join(", ", names.ToArray()));
        this.buttonUI.Refresh();
    }

    public bool HasMaps()
    {
        return this.GetMaps().Count > 0;
    }

    /// <summary>
    /// After a new binding is added, the row's other bindings on the same device family are
    /// deleted, so the new one replaces them.
    /// </summary>
    public void ReplaceOldMaps(ActionElementMap newMap)
    {
        foreach (ActionElementMap map in this.GetMaps())
        {
            if (map.controllerMap != newMap.controllerMap || map.id != newMap.id)
                map.controllerMap.DeleteElementMap(map.id);
        }
    }

    /// <summary>
    /// The element maps of the action on keyboard and mouse, or on the active joystick (none when
    /// there is no joystick), keeping only the row's half of the axis.
    /// </summary>
    private List<ActionElementMap> GetMaps()
    {
        List<ActionElementMap> result = new List<ActionElementMap>();
        Player.ControllerHelper.MapHelper maps = BaseManager.instance.player.controllers.maps;
        if (this.keyboardMouse)
        {
            List<ActionElementMap> found = new List<ActionElementMap>();
            maps.GetElementMapsWithAction(ControllerType.Keyboard, this.action, false, found);
            result.AddRange(found);
            found = new List<ActionElementMap>();
            maps.GetElementMapsWithAction(ControllerType.Mouse, this.action, false, found);
            result.AddRange(found);
        }
        else if (ControllerManager.ActiveJoystick != null)
        {
            maps.GetElementMapsWithAction(ControllerManager.ActiveJoystick, this.action, false, result);
        }
        result.RemoveAll(map => this.axisRange == AxisRange.Positive && map.axisContribution != Pole.Positive
            || this.axisRange == AxisRange.Negative && map.axisContribution != Pole.Negative);
        return result;
    }
}
