using Rewired;
using UnityEngine;

/// <summary>
/// Settings and controls: the rebind menus beside the options page, the glyph set's strings, the
/// input editor data's conflict rule, and the controller switches logged; in the world a teaching
/// text, walking by mouse and the head fixed while dragging.
/// </summary>
public partial class Scene
{
    partial void AddControls()
    {
        // Gameplay and UI maps are on together in play, so a new gameplay binding clashes with a UI one.
        ReInput.mapping.GetMapCategory(0).checkConflictsCategoryIds = new[] { 3 };
        var managers = named["Managers"];
        managers.GetComponent<ControllerText>().logVerbose = true;
        var glyphs = managers.GetComponent<ControllerText>().controllerGlyphSet;
        glyphs.openingTag = "[";
        glyphs.closingTag = "]";
        glyphs.xboxStrings = glyphs.xboxOneStrings = Pad("A B X Y LB RB LT RT Start Back");
        glyphs.ps4Strings = Pad("Cross Circle Square Triangle L1 R1 L2 R2 Options Share");
        glyphs.switchStrings = Pad("B A Y X L R ZL ZR + -");
        glyphs.keyboardStrings = new ControllerGlyphSet.KeyboardGlyphMapping[0];
        glyphs.mouseStrings = new ControllerGlyphSet.MouseStrings { leftButton = "LMB", rightButton = "RMB", middleButton = "MMB" };

        var options = mainMenuBase.optionsMenu;
        options.joystickRebindMenu = MakeRebindMenu("RebindPad", Rebinder.RebindType.Joystick, options);
        options.keyboardRebindMenu = MakeRebindMenu("RebindKeys", Rebinder.RebindType.KeyboardMouse, options);
    }

    partial void AddGooseControls()
    {
        // The world: a teaching text by the start with a button tag; the goose walks toward the
        // pointer while the mouse-move button is held and runs on a double press of it, and turns
        // its head to a dragged handle.
        var sign = Make("HonkSign", null, new Vector3(1, 1, 2), typeof(TMPro.TextMeshPro));
        sign.AddComponent<TeachingSwitchEffect>().textKey = "Press <honkButton> to honk";
        goose.useMouseAim = goose.doubleClickToRun = goose.centerAroundGoose = true;
        goose.mouseAimScalar = 4;
        goose.gooseCenterBuffer = new Vector3(0.1f, 0.1f, 0);
        goose.gameObject.AddComponent<HeadFixer>();
    }

    static ControllerGlyphSet.ControllerStrings Pad(string names)
    {
        var n = names.Split(' ');
        return new ControllerGlyphSet.ControllerStrings
        {
            faceDown = n[0], faceRight = n[1], faceLeft = n[2], faceUp = n[3], shoulderLeft = n[4], shoulderRight = n[5],
            triggerLeft = n[6], triggerRight = n[7], start = n[8], select = n[9], dpadUp = "Up", dpadDown = "Down", dpadLeft = "Left",
            dpadRight = "Right", stickLeft = "LS", stickRight = "RS", stickLeftButton = "L3", stickRightButton = "R3",
            specialCases = new ControllerGlyphSet.SpecialCaseGlyph[0]
        };
    }

    /// <summary>A rebind menu beside the options page, off until opened, with the rows the options page makes.</summary>
    RebindMenu MakeRebindMenu(string name, Rebinder.RebindType type, SettingsMenu options)
    {
        var go = Make(name, mainMenuBase.gameObject, Vector3.zero);
        go.SetActive(false);
        var menu = go.AddComponent<RebindMenu>();
        menu.enabled = false;
        menu.rebindType = type;
        menu.settingsUIList = Make(name + "List", go, Vector3.zero, typeof(RectTransform)).AddComponent<UIList>();
        menu.titleText = Add<LocalizedText>(name + "Title", go);
        menu.settingPaddingPrefab = RowPrefab(0);
        menu.settingButtonPrefab = RowPrefab(1);
        menu.exitMenuSound = options.exitMenuSound;
        SetField(menu, "settingsMenu", options);
        SetField(menu, "settingRebindPrefab", RowPrefab(1));
        SetField(menu, "settingOptionPrefab", RowPrefab(2));
        SetField(menu, "issuePromptText", Add<LocalizedText>(name + "Prompt", go));
        go.SetActive(true);
        return menu;
    }
}
