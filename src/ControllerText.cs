/*
 * Tracks which glyph family the most recently used controller belongs to, and turns Rewired action
 * ids into glyph strings from a ControllerGlyphSet so on-screen text can show the player's actual
 * bindings. Awake registers the component on BaseManager, and the static members that reach
 * instance depend on that. Start subscribes to ControllerManager's hardware-change event and seeds
 * the state, and each event updates the static glyph type and raises the static delegates. Lookups
 * go from an action id to ActionElementMaps on BaseManager's player, then GetGlyphForMap resolves
 * a gamepad element to a ButtonType or a key or mouse element to a glyph directly. FillInTags
 * swaps tags in text for those glyphs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Rewired;
using System;

public class ControllerText : MonoBehaviour
{
    /// <summary>
    /// Generic element names used as keys into the glyph set. The Pos and Neg values stand for one
    /// half of a stick axis, and LeftStick and RightStick stand for a whole stick, so a glyph can
    /// show either one direction or the stick as a whole.
    /// </summary>
    public enum ButtonType
    {
        None,
        LeftStick,
        LeftStickX,
        LeftStickY,

        RightStick,
        RightStickX,
        RightStickY,

        FaceLeft,
        FaceRight,
        FaceUp,
        FaceDown,

        DpadLeft,
        DpadRight,
        DpadUp,
        DpadDown,

        TriggerLeft,
        TriggerRight,
        ShoulderLeft,
        ShoulderRight,
        Start,
        Select,
        LeftStickYPos,
        LeftStickYNeg,
        LeftStickXNeg,
        LeftStickXPos,
        RightStickYPos,
        RightStickYNeg,
        RightStickXNeg,
        RightStickXPos,
        LeftStickButton,
        RightStickButton
    };


    //A list of controllers add a new entry here when adding support for a new family of gamepads
    //to add an entry right click the set in the project window choose Create->UI></Gamepad Button Texture Set
    public enum ControllerGlyphType
    {
        NotSet,
        Xbox360,
        XboxOne,
        PS4,
        Switch,
        KeyboardMouse
    };
    /// <summary>
    /// Static, and it starts at NotSet, so the first real controller type always counts as a change
    /// and raises one of the mouse delegates.
    /// </summary>
    static ControllerGlyphType currentControllerGlyphType = ControllerGlyphType.NotSet;
    public delegate void ControllerTypeChange();
    /// <summary>
    /// Raised on every hardware-type event, even when the glyph family stays the same.
    /// </summary>
    public static ControllerTypeChange onControllerGlyphChange;
    /// <summary>
    /// Raised only on transitions, when the glyph type actually changes to or from keyboard/mouse.
    /// </summary>
    public static ControllerTypeChange onMouseActivate;
    public static ControllerTypeChange onMouseDeactivate;
    public ControllerGlyphSet controllerGlyphSet;
    
    [Header("debug")]
    public bool logVerbose = false;

    private bool ignoreNextControllerChange = false;

    public const string UNMAPPED_ACTION = "UNMAPPED_ACTION";
    public const string MISSING_GLYPH = "MISSING_GLYPH";
    public const string MOUSE_BUTTON_LEFT = "Button 0";
    public const string MOUSE_BUTTON_RIGHT = "Button 1";
    public const string MOUSE_BUTTON_MIDDLE = "Button 2";

    /// <summary>
    /// Table for converting Rewired action IDs (standard gamepad elements)
    /// </summary>
    public static Dictionary<int, ButtonType> buttonTypeTable = new Dictionary<int, ButtonType>()
    {
        {0, ButtonType.LeftStickX },
        {1, ButtonType.LeftStickY },
        {2, ButtonType.RightStickX },
        {3, ButtonType.RightStickY },

        {4, ButtonType.FaceDown },
        {5, ButtonType.FaceRight },
        {7, ButtonType.FaceLeft },
        {8, ButtonType.FaceUp },

        {10, ButtonType.ShoulderLeft },
        {11, ButtonType.TriggerLeft },
        {12, ButtonType.ShoulderRight },
        {13, ButtonType.TriggerRight },

        {14, ButtonType.Select },
        {15, ButtonType.Start },

        {17, ButtonType.LeftStickButton },
        {18, ButtonType.RightStickButton },

        {19, ButtonType.DpadUp },
        {20, ButtonType.DpadRight },
        {21, ButtonType.DpadDown },
        {22, ButtonType.DpadLeft }

    };
    /// <summary>
    /// Maps each tag text that FillInTags looks for to the action whose first bound glyph replaces
    /// it. The move stick tag uses the vertical move axis, so it shows whatever element is first
    /// bound to that axis.
    /// </summary>
    public static Dictionary<string, int> actionTagTable = new Dictionary<string, int>()
    {
        {"<runButton>", MGR.INPUTS.ACTION_RUN},
        {"<useButton>", MGR.INPUTS.ACTION_GRAB},
        {"<honkButton>", MGR.INPUTS.ACTION_HONK},
        {"<crouchButton>", MGR.INPUTS.ACTION_BEND},
        {"<flapButton>", MGR.INPUTS.ACTION_FLAP},
        {"<zoomOutButton>", MGR.INPUTS.ACTION_ZOOMOUT},
        {"<zoomInButton>", MGR.INPUTS.ACTION_ZOOMIN},
        {"<goalsButton>", MGR.INPUTS.ACTION_GOALS},
        {"<pauseButton>", MGR.INPUTS.ACTION_PAUSE},
        {"<mouseMoveButton>", MGR.INPUTS.Mouse_Move_Button},
        {"<confirmButton>", MGR.INPUTS.UI_CONFIRM},
        {"<backButton>", MGR.INPUTS.UI_BACK},
        {"<tertiaryButton>", MGR.INPUTS.UI_TERTIARY},
        {"<moveStickButton>", MGR.INPUTS.ACTION_MOVE_Y}
    };

    /// <summary>
    /// Both move axes share one key so movement is labelled once. GetLocStringForAction returns an
    /// empty string for any id missing here.
    /// </summary>
    public static Dictionary<int, string> actionLocStringTable = new Dictionary<int, string>()
    {
        { MGR.INPUTS.ACTION_MOVE_Y, "ACTION_MOVE"},
        { MGR.INPUTS.ACTION_MOVE_X, "ACTION_MOVE"},
        {MGR.INPUTS.ACTION_RUN, "ACTION_RUN" },
        {MGR.INPUTS.ACTION_GRAB, "ACTION_GRAB"},
        {MGR.INPUTS.ACTION_HONK, "ACTION_HONK"},
        {MGR.INPUTS.ACTION_BEND, "ACTION_BEND"},
        {MGR.INPUTS.ACTION_FLAP, "ACTION_FLAP"},
        {MGR.INPUTS.ACTION_ZOOMOUT, "ACTION_ZOOMOUT"},
        {MGR.INPUTS.ACTION_ZOOMIN, "ACTION_ZOOMIN"},
        {MGR.INPUTS.ACTION_GOALS, "ACTION_GOALS"},
        {MGR.INPUTS.ACTION_PAUSE, "ACTION_PAUSE"},
        {MGR.INPUTS.Mouse_Move_Button, "REBIND_MOUSE_MOVE"},
        {MGR.INPUTS.ACTION_DPAD_UP, "ACTION_DPAD_UP"},
        {MGR.INPUTS.ACTION_DPAD_DOWN, "ACTION_DPAD_DOWN"},
        {MGR.INPUTS.ACTION_DPAD_LEFT, "ACTION_DPAD_LEFT" },
        {MGR.INPUTS.ACTION_DPAD_RIGHT, "ACTION_DPAD_RIGHT"},
        {MGR.INPUTS.UI_STICK_X, "UI_STICK_X"},
        {MGR.INPUTS.UI_STICK_Y, "UI_STICK_Y"},
        {MGR.INPUTS.UI_CONFIRM, "UI_CONFIRM"},
        {MGR.INPUTS.UI_BACK, "UI_BACK"},
        {MGR.INPUTS.UI_TERTIARY, "UI_TERTIARY"},
        {MGR.INPUTS.UI_SCROLL, "UI_SCROLL"},
        {MGR.INPUTS.UI_ESCAPE, "UI_ESCAPE"}
    };

    /// <summary>
    /// Names keyed by map category id. The ids are neither contiguous nor in order, so look entries
    /// up by key rather than by position.
    /// </summary>
    public static Dictionary<int, string> categoryStringTable = new Dictionary<int, string>()
    {
        {0, "Gameplay"},
        {10, "GameplayRightStick"},
        {9, "GameplayLeftStick"},
        {3, "UI"},
        {8, "UIRightStick"},
        {2, "Debug"},
        {7, "ProtectedButtons"},//buttons that cannot be re-mapped for accessibility
        {4, "UIConfirmCancel"},
        {5, "UIConfirmCancelSwapped"}
    };
    
    /// <summary>
    /// Gets the current controller type.
    /// </summary>
    public static ControllerGlyphType CurrentGlyphType
    {
        get
        {
            return currentControllerGlyphType;
        }
    }
    /// <summary>
    /// Reads the reference stored by Awake, so it is null until a ControllerText has woken up.
    /// </summary>
    public static ControllerText instance
    {
        get
        {
            return BaseManager.instance.controllerText;
        }
    }
    public static bool isKeyboard
    {
        get
        {
            return currentControllerGlyphType == ControllerGlyphType.KeyboardMouse;
        }
    }
    /// <summary>
    /// Opening tag taken from the assigned glyph set; it throws if instance or controllerGlyphSet
    /// is not assigned.
    /// </summary>
    public static string GlyphFontOpenTag
    {
        get
        {
            return instance.controllerGlyphSet.openingTag;
        }
    }

    #region static methods

    /// <summary>
    /// Gets the glyph type for a Rewired controller to use when getting glyphs from our own glyph set object
    /// </summary>
    /// <param name="controller">Controller in question</param>
    /// <returns>The glyph type for the supplied controller, KeyboardMouse for a keyboard/mouse or null controller, NotSet if it can't be determined</returns>
    public static ControllerGlyphType GetControllerType(Controller controller)
    {
        // A null controller falls back to keyboard/mouse glyphs instead of failing.
        if (controller == null)
        {
            Debug.LogWarning("Attempting to get glyphs for null controller, falling back on keyboard and mouse");
            return ControllerGlyphType.KeyboardMouse;
        }

        if (controller.type == ControllerType.Mouse || controller.type == ControllerType.Keyboard)
        {
            return ControllerGlyphType.KeyboardMouse;
        }

        // A joystick only gets a gamepad glyph family when it supports the gamepad template; its
        // hardware GUID then picks the family. Other joysticks return NotSet.
        if (controller.type == ControllerType.Joystick && controller.GetTemplate<IGamepadTemplate>() != null)
        {
            return GetJoystickType(((Joystick)controller).hardwareTypeGuid);
        }

        Debug.LogWarning("Could not determine controller glyph type - could be a custom controller or non gamepad joystick");
        return ControllerGlyphType.NotSet;

    }

    /// <summary>
    /// Gets the glyph type for a joystick based on its device GUID
    /// </summary>
    /// <param name="joystickGUID"></param>
    /// <returns></returns>
    public static ControllerGlyphType GetJoystickType(System.Guid joystickGUID)
    {
        // One GUID constant maps to one family and five others to another. Every other GUID gets
        // the same default family that GetDefaultControllerGlyphForCurrentPlatform returns.
        if(joystickGUID == ControllerManager.DS4_CONTROLLER_GUID)
        {
            return ControllerGlyphType.PS4;
        }
        if(joystickGUID == ControllerManager.SWITCH_JOYCON_L_GUID || joystickGUID == ControllerManager.SWITCH_JOYCON_R_GUID || joystickGUID == ControllerManager.SWITCH_JOYCON_DUAL_GUID || joystickGUID == ControllerManager.SWITCH_JOYCON_CONSOLE_GUID || joystickGUID == ControllerManager.SWITCH_PRO_CONTROLLER_GUID)
        {
            return ControllerGlyphType.Switch;
        }
        return ControllerText.ControllerGlyphType.Xbox360;
    }

    /// <summary>
    /// Only layout ids 0 and 1 have names; any other id gives "Unknown".
    /// </summary>
    public static string GetLayoutName(int layoutId)
    {
        switch (layoutId)
        {
            case 0:
                {
                    return "Default";
                }
            case 1:
                {
                    return "Debug";
                }
            default:
                {
                    return "Unknown";
                }
        }
    }
    #endregion
    /// <summary>
    /// Registers this component so the static instance property and other systems can reach it
    /// through BaseManager.
    /// </summary>
    void Awake()
    {
        BaseManager.instance.controllerText = this;
    }
    /// <summary>
    /// Subscribes first and seeds from the active controller only if ControllerManager is already
    /// initialised. Otherwise the first hardware-change event sets the initial glyph type.
    /// </summary>
    void Start()
    {
        Debug.Log("setting initial controller");
        ControllerManager.ControllerHardwareTypeChangedEvent += OnLastControllerTypeChange;
        if (ControllerManager.IsInitialized)
        {
            OnLastControllerTypeChange(ControllerManager.ActiveController);
        }
    }
    /// <summary>
    /// The event is static, so without this unsubscribe it would keep calling into a destroyed
    /// component.
    /// </summary>
    void OnDestroy()
    {
        ControllerManager.ControllerHardwareTypeChangedEvent -= OnLastControllerTypeChange;
    }
    void OnLastControllerTypeChange(Controller controller)
    {
        ControllerGlyphType controllerType = GetControllerType(controller);
        if (logVerbose)
        {
            if (controller != null)
            {
                Debug.Log("last active controller (" + controller.GetType() + ") change: " + controllerType);
            }
            else
            {
                Debug.Log("last active controller (null) change: " + controllerType);
            }
        }

        //mouse activate/deactivate events
        if (currentControllerGlyphType != controllerType)
        {
            // Example: moving from a gamepad to the keyboard raises onMouseActivate. Going from
            // the keyboard to a joystick that resolves to NotSet still raises onMouseDeactivate,
            // because any non-keyboard type counts.
            if (controllerType == ControllerGlyphType.KeyboardMouse)
            {
                onMouseActivate?.Invoke();
            }
            else
            {
                onMouseDeactivate?.Invoke();
            }
        }

        // Stored before onControllerGlyphChange runs, so listeners that read CurrentGlyphType or
        // isKeyboard see the new value.
        currentControllerGlyphType = controllerType;
  
        if (onControllerGlyphChange != null)
        {
            onControllerGlyphChange();
        }
    }
    public static ControllerGlyphType GetDefaultControllerGlyphForCurrentPlatform()
    {
        return ControllerGlyphType.Xbox360;
    }

    /// <summary>
    /// Returns the localisation key for an action, or an empty string when the action has no entry.
    /// </summary>
    public static string GetLocStringForAction(int actionId)
    {
        string s;
        if(actionLocStringTable.TryGetValue(actionId, out s))
        {
            return s;
        }
        return "";
    }
    #region get glyphs for actions

    /// <summary>
    /// Uses the controller ControllerManager reports as most recently active.
    /// </summary>
    public static string GetFirstGlyphForAction(int actionId)
    {
        return GetFirstGlyphForAction(actionId, ControllerManager.ActiveController);
    }

    /// <summary>
    /// Gets a glyph to represent an elements in Rewired's ActionElementMaps system on a given controller.
    /// We don't suport players using multiple controllers, so all we need to know is what controller they're using most recently
    /// </summary>
    /// <param name="actionId">Action to get a glyph for</param>
    /// <returns>The appropriate glyph for the player's controller</returns>
    public static string GetFirstGlyphForAction(int actionId, Controller controller)
    {
        // With no controller, every action gets an empty glyph.
        if(controller == null)
        {
            Debug.LogWarning("No Controller plugged in - unable to get appropriate glyph to display for action with ID " + actionId);
            return "";
        }

        

        // Bindings are read from BaseManager's player, which BaseManager.Start takes from Rewired
        // as player 0.
        Rewired.Player.ControllerHelper.MapHelper maps = BaseManager.instance.player.controllers.maps;
        
        // A joystick is only searched on that exact controller; it never falls back to keyboard or
        // mouse bindings.
        if (controller.type == ControllerType.Joystick)
        {
            return GetGlyphForMap(maps.GetFirstElementMapWithAction(controller, actionId, false));
        }
        //if it's not a joystick it's a keyboard/mouse
        ActionElementMap map = maps.GetFirstElementMapWithAction(ControllerType.Mouse, actionId, false);
        if(map != null)
        {
            return GetGlyphForMap(map);
        }
        
        // The keyboard is only searched when the mouse has no binding, so an action bound on both
        // shows the mouse glyph.
        map = maps.GetFirstElementMapWithAction(ControllerType.Keyboard, actionId, false);
        if (map != null)
        {
            return GetGlyphForMap(map);
        }
        // No binding on either device yields an empty string, which callers such as FillInTags
        // insert as-is.
        Debug.LogWarning("Could not find glyph for action with ID " + actionId + " on controller " + controller.hardwareName);
        return "";
    }

    /// <summary>
    /// Returns null rather than an empty array when there is no active controller.
    /// </summary>
    public static string[] GetGlyphsForAction(int actionId)
    {
        if (ControllerManager.ActiveController == null)
        {
            Debug.LogWarning("No Controller plugged in - unable to get appropriate glyph to display for action with ID " + actionId);
            return null;
        }

        // The active controller's type decides whether joystick or keyboard/mouse bindings are
        // listed.
        return GetGlyphsForAction(actionId, ControllerManager.ActiveController.type == ControllerType.Joystick);

    }

    /// <summary>
    /// Returns one glyph per binding, so an action bound to several keys yields several glyphs. It
    /// returns null when nothing is bound or, on the joystick path, when ControllerManager has no
    /// active joystick.
    /// </summary>
    public static string[] GetGlyphsForAction(int actionId, bool isJoystick)
    {
        Rewired.Player.ControllerHelper.MapHelper maps = BaseManager.instance.player.controllers.maps;

        List<ActionElementMap> allMaps = new List<ActionElementMap>();
        if (isJoystick)
        {
            // The joystick path uses ActiveJoystick rather than ActiveController, so it still
            // works while the keyboard is the last device used.
            Controller joystick = ControllerManager.ActiveJoystick;
            if (joystick == null)
            {
                Debug.LogWarning("No Controller plugged in - unable to get appropriate joystick glyph to display for action with ID " + actionId);
                return null;
            }
            maps.GetElementMapsWithAction(joystick, actionId, false, allMaps);
        }
        else
        {
            // Mouse bindings are gathered first and keyboard bindings second, which sets the order
            // of the returned glyphs.
            List<ActionElementMap> tempMaps = new List<ActionElementMap>();
            maps.GetElementMapsWithAction(ControllerType.Mouse, actionId, false, tempMaps);
            allMaps.AddRange(tempMaps);
            maps.GetElementMapsWithAction(ControllerType.Keyboard, actionId, false, tempMaps);
            allMaps.AddRange(tempMaps);
        }

        // Glyphs keep the order of the collected maps; a map that resolves to no glyph still takes
        // a slot, holding an empty or fallback string.
        if(allMaps.Count > 0)
        {
            string[] glyphs = new string[allMaps.Count];
            for(int i = 0; i < allMaps.Count; i++)
            {
                glyphs[i] = GetGlyphForMap(allMaps[i]);
            }

            if(glyphs.Length > 0)
            {
                return glyphs;
            }
            else
            {
                Debug.LogWarning("Could not find any glyphs for maps with action ID " + actionId +" for "+(isJoystick?"joystick":"keyboard/mouse"));
                return null;
            }
        }

        Debug.LogWarning("Could not find any maps for action with ID " + actionId + " for " + (isJoystick ? "joystick" : "keyboard/mouse"));
        
        return null;
    }
    #endregion
    #region get glyphs for ActionElementMap
    /// <summary>
    /// Resolves one binding to a glyph string. getParentGlyph collapses stick axes to the whole
    /// stick. useFallbackString lets an unmatched element show its uppercase element name instead
    /// of an empty string. A null map returns an empty string.
    /// </summary>
    public static string GetGlyphForMap(ActionElementMap map, bool getParentGlyph = false, bool useFallbackString = true)
    {
        if(map == null)
        {
            Debug.LogWarning("Failed to load glyph for null ActionElementMap");
            return "";
        }
        ControllerGlyphType controllerType;
        // A joystick map with no live controller attached uses ControllerManager's fallback GUID
        // to choose the glyph family.
        if (map.controllerMap.controller == null && map.controllerMap.controllerType == ControllerType.Joystick)
        {
            controllerType = ControllerText.GetJoystickType(ControllerManager.GetFallbackJoystickGUID());
        }
        else
        {
            controllerType = ControllerText.GetControllerType(map.controllerMap.controller);

        }

        if (map.controllerMap.controllerType == ControllerType.Joystick)
        {
            ButtonType buttonType = ButtonType.None;
            Controller controller = map.controllerMap.controller;
            if (controller == null)
            {
                // With no controller, the generic gamepad template map for the same category and
                // layout is scanned for the map's action. Later matches overwrite earlier ones, so
                // the last template element bound to the action decides the button type.
                ControllerTemplateMap tMap = ReInput.mapping.GetControllerTemplateMapInstance(GamepadTemplate.typeGuid, map.controllerMap.categoryId, map.controllerMap.layoutId);
                ReInput.mapping.GetJoystickMapInstance(map.controllerMap.hardwareGuid, map.controllerMap.categoryId, map.controllerMap.layoutId);
                var elementMaps = tMap.ElementMaps;
                for(int i = 0; i < elementMaps.Count; i++)
                {
                    if(elementMaps[i].actionId == map.actionId)
                    {
                        buttonType = GetButtonTypeForGenericGamepad(elementMaps[i].elementIdentifierId, map.axisRange, getParentGlyph);
                    }
                }
            }
            else
            {
                // With a controller, its gamepad template reports which template elements the
                // map's element drives. Controllers without a template leave targets empty.
                IGamepadTemplate gamepadTemplate = map.controllerMap.controller.GetTemplate<IGamepadTemplate>();
                IList<ControllerTemplateElementTarget> targets = new List<ControllerTemplateElementTarget>();
                //New in Rewired 1.1: Use this utility method to get element targets. This method will give you element targets for any controller
                //and will use the new built-in template system for known controllers. For Joysticks, if the joystick has a template registered,
                //it will be used. If not, the joystick map will be used. For known Joysticks, RequireTemplate is ignored and this method will
                //happily get you element targets from any known Joysticks including custom controllers. RequireTemplate is used only for unknown joysticks.
                if (gamepadTemplate != null)
                {
                    gamepadTemplate.GetElementTargets(map, targets);
                }
                // When no template target exists, the element name is tried against the glyph
                // set's special cases, then uppercased as text if useFallbackString allows, and
                // otherwise an empty string is returned.
                if (targets.Count == 0)
                {
                    string specialGlyph = instance.controllerGlyphSet.CheckForSpecialCaseGlyph(controllerType, map.elementIdentifierName);
                    if (!string.IsNullOrWhiteSpace(specialGlyph))
                    {
                        return specialGlyph;
                    }
                    if (useFallbackString)
                    {
                        Debug.Log("No generic element targets found for ActionElementMap's controller: " + map.controllerMap.controller.hardwareName + " falling back on text string");
                        return map.elementIdentifierName.ToUpper();
                    }
                    return "";
                }
                //Since maps can potentially output multiple targets, you should check all of them in your implementation.
                //However, for simplicity, we'll just show the first one here. Be sure to do additional checks to make sure you get the right ElementTarget.
                buttonType = GetButtonTypeForGenericGamepad(targets[0].element.id, targets[0].axisRange, getParentGlyph);
                //In Rewired, element maps never map to multiple elements, but a single element may map to multiple targets.
                //So GetElementTargets is basically the reverse of GetElementMap
            }
            // A ButtonType of None still goes to the glyph set, which decides the result for it.
            return instance.controllerGlyphSet.GetGlyph(controllerType, buttonType, useFallbackString);
        }
        // Keyboard maps resolve by key code and mouse maps by element name; other controller types
        // leave the glyph empty and go to the fallback below.
        string glyph = "";
        switch(map.controllerMap.controllerType)
        {
            case (ControllerType.Keyboard):
            {
                glyph = GetKeyboardGlyphForKeyCode(map.keyboardKeyCode);
                break;
            }
            case (ControllerType.Mouse):
            {
                glyph = GetMouseGlyphForElementName(map.controllerMap.controller.GetElementById(map.elementIdentifierId).name);
                break;
            }
        }
        // Example: a key with no glyph in the set returns its element name uppercased when
        // useFallbackString is true, and an empty string otherwise.
        if (!string.IsNullOrWhiteSpace(glyph))
        {
            return glyph;
        }
        Debug.Log("Could not find glyph for: " + map.elementIdentifierName + " in keyboard/mouse mapping. Fallback used? " + useFallbackString);
        if (useFallbackString)
        {
            return map.elementIdentifierName.ToUpper();
        }
        return "";
    }

    
    /// <summary>
    /// Passes straight to the glyph set; useFallbackText plays no part in the result.
    /// </summary>
    public static string GetKeyboardGlyphForKeyCode(KeyboardKeyCode keyCode, bool useFallbackText = false)
    {
        return instance.controllerGlyphSet.GetKeyboardGlyph(keyCode);
    }
    /// <summary>
    /// Passes straight to the glyph set with the mouse element's name; useFallbackText plays no
    /// part in the result.
    /// </summary>
    public static string GetMouseGlyphForElementName(string elementName, bool useFallbackText = false)
    {
        return instance.controllerGlyphSet.GetMouseGlyph(elementName);
    }

    /// <summary>
    /// Turns a gamepad template element id into a ButtonType through buttonTypeTable. Example: id 1
    /// maps to LeftStickY; with AxisRange.Negative it returns LeftStickYNeg, and with getParent
    /// true it returns LeftStick. An id missing from the table, such as 6, returns None.
    /// </summary>
    public static ButtonType GetButtonTypeForGenericGamepad(int elementId, AxisRange range, bool getParent)
    {
        ButtonType buttonType;
        if (buttonTypeTable.TryGetValue(elementId, out buttonType))
        {
            if (getParent)
            {
                return GetButtonParent(buttonType);
            }
            // A full-range axis keeps the whole-axis value. For stick axes, Negative picks the Neg
            // half and any other partial range picks the Pos half. Buttons ignore the range.
            if (range != AxisRange.Full)
            {
                if (buttonType == ButtonType.LeftStickX)
                {
                    if (range == AxisRange.Negative)
                    {
                        return ButtonType.LeftStickXNeg;
                    }
                    else
                    {
                        return ButtonType.LeftStickXPos;
                    }
                }
                else if (buttonType == ButtonType.LeftStickY)
                {
                    switch (range)
                    {
                        case (AxisRange.Negative):
                            {
                                return ButtonType.LeftStickYNeg;
                            }
                        default:
                            {
                                return ButtonType.LeftStickYPos;
                            }
                    }
                }
                else if (buttonType == ButtonType.RightStickX)
                {
                    switch (range)
                    {
                        case (AxisRange.Negative):
                            {
                                return ButtonType.RightStickXNeg;
                            }
                        default:
                            {
                                return ButtonType.RightStickXPos;
                            }
                    }
                }
                else if (buttonType == ButtonType.RightStickY)
                {
                    switch (range)
                    {
                        case (AxisRange.Negative):
                            {
                                return ButtonType.RightStickYNeg;
                            }
                        default:
                            {
                                return ButtonType.RightStickYPos;
                            }
                    }
                }
            }
            return buttonType;
        }
        return ButtonType.None;
    }
    /// <summary>
    /// Collapses every stick axis, half-axis and stick click into the whole stick. Every other
    /// button type is returned unchanged.
    /// </summary>
    private static ButtonType GetButtonParent(ButtonType child)
    {
        switch (child)
        {
            case ButtonType.LeftStickX:
            case ButtonType.LeftStickY:
            case ButtonType.LeftStickXPos:
            case ButtonType.LeftStickXNeg:
            case ButtonType.LeftStickYPos:
            case ButtonType.LeftStickYNeg:
            case ButtonType.LeftStickButton:
                {
                    return ButtonType.LeftStick;
                }
            case ButtonType.RightStickX:
            case ButtonType.RightStickY:
            case ButtonType.RightStickYPos:
            case ButtonType.RightStickYNeg:
            case ButtonType.RightStickXNeg:
            case ButtonType.RightStickXPos:
            case ButtonType.RightStickButton:
                {
                    return ButtonType.RightStick;
                }
            default:
            {
                return child;
            }
        }
    }
    #endregion
    #region get maps and elements
    /// <summary>
    /// Looks up the first binding of the action on player 0's keyboard controller with index 0.
    /// </summary>
    private static ActionElementMap GetKeyboardElementMap(int actionId)
    {
        Player player = ReInput.players.GetPlayer(0);
        Controller c = player.controllers.GetController(ControllerType.Keyboard, 0);
        return player.controllers.maps.GetFirstElementMapWithAction(c, actionId, false);
    }
    /// <summary>
    /// Same lookup as the keyboard version, but on player 0's mouse controller with index 0.
    /// </summary>
    private static ActionElementMap GetMouseElementMap(int actionId)
    {
        Player player = ReInput.players.GetPlayer(0);
        Controller c = player.controllers.GetController(ControllerType.Mouse, 0);
        return player.controllers.maps.GetFirstElementMapWithAction(c, actionId, false);
    }

    /// <summary>
    /// Shared static buffer filled by GetElementTargets, so callers reuse one list instead of
    /// allocating a new one each time.
    /// </summary>
    static List<ControllerTemplateElementTarget> _tempTemplateElementTargets = new List<ControllerTemplateElementTarget>();

    /// <summary>
    /// Returns the template element id of the first target that the action drives on player 0's
    /// first gamepad-template controller, or -1 when there is no such controller or target. The out
    /// map is set before either check, so it can hold a map even when -1 is returned.
    /// </summary>
    static int GetActionElementIdsForAction(int actionId, out ActionElementMap actionElementMap)
    {
        int element = -1;

        Player player = ReInput.players.GetPlayer(0);
        Controller controller = player.controllers.GetFirstControllerWithTemplate<IGamepadTemplate>();
        actionElementMap = player.controllers.maps.GetFirstElementMapWithAction(controller, actionId, false);
        ReInput.mapping.GetAction(actionId);

        if (controller == null || controller.templateCount == 0)
        {
            Debug.LogWarning("not a template");
            return element;
        }

        // Only the first template is asked, and only the first target it writes is returned.
        if (controller.Templates[0].GetElementTargets(actionElementMap, _tempTemplateElementTargets) == 0)
        {
            Debug.LogWarning("no element targets??");
            return element;
        }

        return _tempTemplateElementTargets[0].element.id;
    }
    #endregion
    #region swap words for glyphs
    /// <summary>
    /// Replaces every occurrence of each known tag with the first glyph for its action on the
    /// active controller. Example: "Press &lt;honkButton&gt;" gets the honk glyph in place of the
    /// tag. With no controller or no binding, the tag is replaced by an empty string, and text
    /// without tags comes back unchanged.
    /// </summary>
    public static string FillInTags(string words)
    {
        foreach(KeyValuePair<string, int> pair in actionTagTable)
        {
            if(words.Contains(pair.Key))
            {
                words = words.Replace(pair.Key, GetFirstGlyphForAction(pair.Value));
            }
        }
        return words;
    }
    
    #endregion
}
