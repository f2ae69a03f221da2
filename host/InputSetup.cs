using System.Collections.Generic;
using Rewired;

/// <summary>
/// The input library's editor data that a scene would carry: actions, players, map categories and
/// the default keyboard, mouse and pad maps. Action ids are those of MGR.INPUTS.
/// </summary>
public static class InputSetup
{
    /// <summary>Action names the host's input lines use, with their ids.</summary>
    public static readonly Dictionary<string, int> actions = new Dictionary<string, int>
    {
        { "grab", 0 }, { "honk", 1 }, { "movex", 2 }, { "movey", 3 }, { "bend", 4 }, { "zoomout", 7 }, { "run", 8 },
        { "flap", 9 }, { "pause", 13 }, { "goals", 14 }, { "up", 15 }, { "right", 16 }, { "left", 17 }, { "down", 18 },
        { "zoomin", 22 }, { "uistickY", 26 }, { "uistickX", 28 }, { "confirm", 32 }, { "back", 33 }, { "cheat", 34 },
        { "mousemove", 35 }, { "tertiary", 37 }, { "escape", 40 },
    };

    public static void Initialize()
    {
        ReInput.Shutdown();
        foreach (var a in actions)
        {
            bool axis = a.Value == 2 || a.Value == 3 || a.Value == 26 || a.Value == 28;
            bool ui = a.Value >= 15 && a.Value <= 18 || axis && a.Value > 3;
            ReInput.DefineAction(a.Value, a.Key, axis ? InputActionType.Axis : InputActionType.Button, ui ? 1 : 0);
        }
        ReInput.DefineInputBehavior(1, "UI");
        ReInput.DefinePlayer(0, "Player0");
        string[] categories = { "Default", "", "", "UI", "Confirm", "ConfirmSwapped", "", "ProtectedButtons", "RightStickUI", "LeftStickMove", "RightStickMove" };
        for (int i = 0; i < categories.Length; i++)
        {
            if (categories[i] != "") ReInput.DefineMapCategory(i, categories[i]);
        }
        ReInput.DefineLayout(0, "Default");

        var keys = ReInput.DefineMap(0, ControllerType.Keyboard, 0, 0, true);
        keys.AddKey(KeyboardKeyCode.D, 2); keys.AddKey(KeyboardKeyCode.A, 2, Pole.Negative);
        keys.AddKey(KeyboardKeyCode.W, 3); keys.AddKey(KeyboardKeyCode.S, 3, Pole.Negative);
        keys.AddKey(KeyboardKeyCode.E, 0); keys.AddKey(KeyboardKeyCode.Space, 1); keys.AddKey(KeyboardKeyCode.LeftControl, 4);
        keys.AddKey(KeyboardKeyCode.LeftShift, 8); keys.AddKey(KeyboardKeyCode.F, 9); keys.AddKey(KeyboardKeyCode.X, 7);
        keys.AddKey(KeyboardKeyCode.Z, 22); keys.AddKey(KeyboardKeyCode.P, 13); keys.AddKey(KeyboardKeyCode.Tab, 14);
        var uiKeys = ReInput.DefineMap(0, ControllerType.Keyboard, 3, 0, true);
        uiKeys.AddKey(KeyboardKeyCode.UpArrow, 15); uiKeys.AddKey(KeyboardKeyCode.RightArrow, 16);
        uiKeys.AddKey(KeyboardKeyCode.LeftArrow, 17); uiKeys.AddKey(KeyboardKeyCode.DownArrow, 18);
        uiKeys.AddKey(KeyboardKeyCode.Return, 32); uiKeys.AddKey(KeyboardKeyCode.Backspace, 33);
        uiKeys.AddKey(KeyboardKeyCode.Delete, 37); uiKeys.AddKey(KeyboardKeyCode.Escape, 40); uiKeys.AddKey(KeyboardKeyCode.P, 13);
        // Buttons the menus can't do without, which the rebinder refuses: off, as the UI maps act on them.
        var protectedKeys = ReInput.DefineMap(0, ControllerType.Keyboard, 7, 0, false);
        protectedKeys.AddKey(KeyboardKeyCode.Return, 32); protectedKeys.AddKey(KeyboardKeyCode.Escape, 40);
        ReInput.DefineMap(0, ControllerType.Mouse, 0, 0, true).AddElement(4, 35);
        ReInput.DefineMap(ReInput.SystemPlayerId, ControllerType.Keyboard, 0, 0, true).AddKey(KeyboardKeyCode.C, 34);

        // Pad: buttons 4 A, 5 B, 7 X, 8 Y, 10 and 12 shoulders, 11 trigger, 14 back, 15 start, 19-22 d-pad.
        PadMap(0, true, 4, 1, 5, 0, 7, 4, 8, 9, 11, 8, 10, 7, 12, 22, 15, 13, 14, 14);
        PadMap(9, true, 0, 2, 1, 3);
        PadMap(10, false, 2, 2, 3, 3);
        PadMap(3, true, 19, 15, 20, 16, 21, 18, 22, 17, 0, 28, 1, 26, 15, 13, 8, 37);
        PadMap(4, true, 4, 32, 5, 33);
        PadMap(5, false, 5, 32, 4, 33);
        PadMap(8, false, 2, 28, 3, 26);
        PadMap(7, false, 15, 13);
        ReInput.Initialize();
    }

    /// <summary>A default pad map of the category: pairs of element id and action id.</summary>
    static void PadMap(int category, bool enabled, params int[] elementActionPairs)
    {
        var map = ReInput.DefineMap(0, ControllerType.Joystick, category, 0, enabled);
        for (int i = 0; i < elementActionPairs.Length; i += 2)
        {
            map.AddElement(elementActionPairs[i], elementActionPairs[i + 1]);
        }
    }
}
