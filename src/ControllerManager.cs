/*
 * Tracks which Rewired controller and joystick player 0 last used, and switches that player's
 * controller map categories between gameplay, UI and rebind modes. Start subscribes to Rewired's
 * connect, pre-disconnect and last-active callbacks, then runs Initialise once Rewired is ready.
 * Initialise picks the starting actives, applies the stored mode and raises every change event.
 * The three handlers keep ActiveController and ActiveJoystick current and raise events only when
 * something changed. Mode setters record the requested mode even before initialisation, and
 * ApplyCurrentMapsToAllControllers replays it on initialisation and on each connection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using TMPro;
using UnityEngine.Assertions;

public class ControllerManager : MonoBehaviour
{
    /// <summary>
    /// Held in controlMode; GAMEPLAY is the default mode because it is the first member and the
    /// field is never otherwise set before a SetMode call.
    /// </summary>
    public enum ControlModeType
    {
        GAMEPLAY,
        UI,
        REBIND
    }

    /// <summary>
    /// Guards Initialise so its body runs once, and makes the SetMode methods return before
    /// touching player while false.
    /// </summary>
    public static bool IsInitialized { get; private set; } = false;
    public static ControllerManager Instance { get; private set; }
    /// <summary>
    /// Raised at the end of Initialise and then cleared, so only handlers added before
    /// initialisation ever receive it.
    /// </summary>
    public static Action ControllerManagerInitialisedEvent;
    /// <summary>
    /// The two changed events fire when the active controller or joystick is replaced; the two
    /// hardware-type events fire only when HardwareTypeEquals judges the old and new to differ, or
    /// when ActiveController goes from null to a controller.
    /// </summary>
    public static Action<Controller> ControllerChangedEvent;
    public static Action<Controller> JoystickChangedEvent;
    public static Action<Controller> ControllerHardwareTypeChangedEvent;
    public static Action<Controller> JoystickHardwareTypeChangedEvent;
    // The last controller (keyboard/mouse/joystick) to have sent input
    public static Controller ActiveJoystick { get; private set; }
    /// <summary>
    /// ActiveJoystick only ever holds a joystick or null, while ActiveController can be any
    /// controller type; in Initialise a present joystick becomes both.
    /// </summary>
    public static Controller ActiveController { get; private set; }
    public static bool HasJoystick => ActiveJoystick != null;

    // Microsoft's button naming convention doesn't play nice with European convention of calling
    // confirm the bottom button.
    // These Controller IDs are a sure fire way to determine the layout. However it must be noted
    // that other controllers not known to Rewired could use the Microsoft convention as well.
    // On consoles it is possible to identify the software being used (console + OS + SDK version)
    // but PC is far less strict with it's compatability layers.
    public static readonly Guid XBOX_360_CONTROLLER_GUID  = new Guid("d74a350e-fe8b-4e9e-bbcd-efff16d34115");
    public static readonly Guid XBOX_ONE_CONTROLLER_GUID  = new Guid("19002688-7406-4f4a-8340-8d25335406c8");
    public static readonly Guid DS4_CONTROLLER_GUID       = new Guid("cd9718bf-a87a-44bc-8716-60a0def28a9f");
    public static readonly Guid SWITCH_JOYCON_L_GUID      = new Guid("3eb01142-da0e-4a86-8ae8-a15c2b1f2a04");
    public static readonly Guid SWITCH_JOYCON_R_GUID      = new Guid("605dc720-1b38-473d-a459-67d5857aa6ea");
    public static readonly Guid SWITCH_JOYCON_DUAL_GUID   = new Guid("521b808c-0248-4526-bc10-f1d16ee76bf1");
    public static readonly Guid SWITCH_JOYCON_CONSOLE_GUID= new Guid("1fbdd13b-0795-4173-8a95-a2a75de9d204");
    public static readonly Guid SWITCH_PRO_CONTROLLER_GUID= new Guid("7bf3154b-9db8-4d52-950f-cd0eed8a5819");
    public static readonly Guid STEAM_CONTROLLER_GUID     = new Guid("2694f4b9-9d84-4f55-9ee8-78fbba744b7d");

    /// <summary>
    /// Both are fetched from player 0 in Initialise using the two ids below, and stay null until
    /// then.
    /// </summary>
    public static InputBehavior UIBehaviour { get; private set; }
    public static InputBehavior DefaultBehaviour { get; private set; }
    private static ControlModeType controlMode;

    /// <summary>
    /// Rewired player 0, assigned in Initialise; the mode setters and mapping helpers all act on
    /// this player's maps.
    /// </summary>
    private static Player player;
    private const int INPUT_BEHAVIOUR_DEFAULT = 0;
    private const int INPUT_BEHAVIOUR_UI = 1;

    /// <summary>
    /// The first instance becomes Instance; any later instance destroys its own GameObject before
    /// reaching the assignment.
    /// </summary>
    public void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    public void Start()
    {
        // Handlers are registered before the readiness check, so connections after startup are
        // handled whichever initialisation path runs.
        ReInput.ControllerConnectedEvent += OnControllerConnected;
        ReInput.ControllerPreDisconnectEvent += OnControllerPreDisconnect;
        ReInput.controllers.AddLastActiveControllerChangedDelegate(OnLastActiveControllerChanged);
        ReInput.PreShutDownEvent += OnRewiredPreShutdown;

        if (ReInput.isReady)
        {
            Initialise();
        }
        else
        {
            // When Rewired is not ready yet, Initialise runs from InitializedEvent;
            // OnRewiredPreShutdown removes this subscription as well.
            ReInput.InitializedEvent += Initialise;
        }
    }

    private void Initialise()
    {
        // Initialise can be reached from Start directly or from InitializedEvent; this check stops
        // a second run.
        if (IsInitialized)
            return;

        player = ReInput.players.GetPlayer(0);
        DefaultBehaviour = player.controllers.maps.GetInputBehavior(INPUT_BEHAVIOUR_DEFAULT);
        UIBehaviour = player.controllers.maps.GetInputBehavior(INPUT_BEHAVIOUR_UI);

        // ActiveJoystick is set first because GetActiveController falls back to it.
        ActiveJoystick = GetActiveJoystick();
        ActiveController = (ActiveJoystick != null) ? ActiveJoystick : GetActiveController();

        RebindDataManager.LoadAll();
        // The flag is set before the maps are applied and the events fire, so the SetMode
        // methods act, here and in listeners.
        IsInitialized = true;
        ApplyCurrentMapsToAllControllers();

        // Each event fires here even when its argument is null, so listeners receive the starting
        // state once.
        ControllerManagerInitialisedEvent?.Invoke();
        ControllerChangedEvent?.Invoke(ActiveController);
        JoystickChangedEvent?.Invoke(ActiveJoystick);
        ControllerHardwareTypeChangedEvent?.Invoke(ActiveController);
        JoystickHardwareTypeChangedEvent?.Invoke(ActiveJoystick);
        // It'll continue to get polled at the start of every level, better to stop it now
        ControllerManagerInitialisedEvent = null;
        
    }

    /// <summary>
    /// Removes every subscription made in Start, so no handler runs after Rewired shuts down.
    /// </summary>
    private void OnRewiredPreShutdown()
    {
        ReInput.ControllerConnectedEvent -= OnControllerConnected;
        ReInput.ControllerPreDisconnectEvent -= OnControllerPreDisconnect;
        ReInput.controllers.RemoveLastActiveControllerChangedDelegate(OnLastActiveControllerChanged);
        ReInput.PreShutDownEvent -= OnRewiredPreShutdown;
        ReInput.InitializedEvent -= Initialise;
    }

    private void OnControllerConnected(ControllerStatusChangedEventArgs args)
    {
        if (!IsValidControllerType(args.controller))
            return;

        if (args.controllerType == ControllerType.Joystick)
        {
            // A new joystick first takes the maps of another connected joystick with the same
            // hardware GUID, otherwise RebindDataManager loads data for it.
            LoadOrCopyMapping(args.controller);
        }

        // A new joystick becomes ActiveJoystick only if it is the player's sole joystick and none
        // was active; ActiveController is left to OnLastActiveControllerChanged.
        if (args.controller.type == ControllerType.Joystick && player.controllers.joystickCount == 1 && ActiveJoystick == null)
        {
            ActiveJoystick = args.controller;
            JoystickChangedEvent?.Invoke(ActiveJoystick);
            JoystickHardwareTypeChangedEvent?.Invoke(ActiveJoystick);
        }

        // Reapplies the stored mode so the new controller's map categories are enabled or disabled
        // to match it.
        ApplyCurrentMapsToAllControllers();

        if(args.controller.type == ControllerType.Joystick)
        {
            PS4LightBar.SetLightBarInitial(ReInput.controllers.GetJoystick(args.controllerId));
        }

    }

    /// <summary>
    /// Runs while the leaving controller still exists, so it is passed as the exclusion when
    /// picking replacements.
    /// </summary>
    private void OnControllerPreDisconnect(ControllerStatusChangedEventArgs args)
    {
        bool hardwareTypeActiveChanged = false;
        bool hardwareTypeJoystickChanged = false;

        // Store if this controller was the last active controller/joystick, if
        // so manually update the actives now as Rewired may not have the state
        // we expect before raising the warning event
        bool wasActiveController = ActiveController == args.controller;
        if (wasActiveController)
        {
            // GetActiveController skips the leaving controller at every step, including its
            // ActiveJoystick fallback, which at this point has not yet been replaced.
            Controller replacement = GetActiveController(args.controller);
            hardwareTypeActiveChanged = !HardwareTypeEquals(args.controller, replacement);
            ActiveController = replacement;
        }

        bool wasActiveJoystick = ActiveJoystick == args.controller;
        if (args.controller.type == ControllerType.Joystick && wasActiveJoystick)
        {
            Controller replacement = GetActiveJoystick(args.controller);
            hardwareTypeJoystickChanged = !HardwareTypeEquals(args.controller, replacement);
            ActiveJoystick = replacement;
        }

        // Events fire only after both actives are updated, so a listener reading either property
        // sees the new state.
        if (wasActiveController)
        {
            ControllerChangedEvent?.Invoke(ActiveController);
        }
        if (wasActiveJoystick)
        {
            JoystickChangedEvent?.Invoke(ActiveJoystick);
        }

        if(hardwareTypeActiveChanged)
        {
            ControllerHardwareTypeChangedEvent?.Invoke(ActiveController);
        }
        if (hardwareTypeJoystickChanged)
        {
            JoystickHardwareTypeChangedEvent?.Invoke(ActiveJoystick);
        }
    }

    private void OnLastActiveControllerChanged(Controller controller)
    {
        if (!IsValidControllerType(controller))
            return;
        
        bool hardwareTypeActiveChanged = false;
        bool changedJoystick = false;
        bool hardwareTypeJoystickChanged = false;

        // Despite its name this is true when the reported controller differs from the stored
        // ActiveController.
        bool wasActiveController = ActiveController != controller;
        if (wasActiveController)
        {
            hardwareTypeActiveChanged = !HardwareTypeEquals(controller, ActiveController);
            // If initialising, these are null. Always call events in this case
            if (ActiveController == null && controller != null)
                hardwareTypeActiveChanged = true;

            ActiveController = controller;

            // ActiveJoystick follows only when the new controller is a joystick; switching to
            // keyboard or mouse leaves the last joystick in place.
            changedJoystick = (controller.type == ControllerType.Joystick) && (ActiveJoystick != controller);
            if (changedJoystick)
            {
                // Example: moving between two joysticks that share a hardwareTypeGuid raises
                // JoystickChangedEvent but not JoystickHardwareTypeChangedEvent, because
                // HardwareTypeEquals returns true for them.
                hardwareTypeJoystickChanged = !HardwareTypeEquals(controller, ActiveJoystick);
                ActiveJoystick = controller;
            }
        }

        // Events fire after all state is set, in the same order as the other handlers: controller,
        // joystick, then the two hardware-type events.
        if(wasActiveController)
        {
            ControllerChangedEvent?.Invoke(ActiveController);
        }       
        if(changedJoystick)
        {
            JoystickChangedEvent?.Invoke(ActiveJoystick);
        }
        if(hardwareTypeActiveChanged)
        {
            ControllerHardwareTypeChangedEvent?.Invoke(ActiveController);
        }
        if(hardwareTypeJoystickChanged)
        {
            JoystickHardwareTypeChangedEvent?.Invoke(ActiveJoystick);
        }
    }

    public static Guid GetFallbackJoystickGUID()
    {
        return XBOX_360_CONTROLLER_GUID;
    }

    private static bool IsValidControllerType(Controller controller)
    {
        return true;
    }

    public static void SetModeRebind()
    {
        // Each SetMode method stores the mode before the IsInitialized check, so a mode requested
        // before Rewired is ready is applied when Initialise calls
        // ApplyCurrentMapsToAllControllers.
        controlMode = ControlModeType.REBIND;
        if (!IsInitialized)
            return;
        Debug.Log("Setting controller maps to Rebind Mode");
        // Turns off categories 0, 9, 10, 3 and 8 plus the confirm/cancel categories, leaving every
        // other category as it was.
        DisableGameplayMaps();
        DisableUIMaps();
    }

    public static void SetModeGameplay()
    {
        controlMode = ControlModeType.GAMEPLAY;
        if (!IsInitialized)
            return;
        Debug.Log("Setting controller maps to Gameplay Mode");
        // Categories 0 and 3 are enabled on every controller of the player, then the
        // confirm/cancel categories on joysticks.
        player.controllers.maps.SetMapsEnabled(true, 0);
        player.controllers.maps.SetMapsEnabled(true, 3);
        SetConfirmCancelMapsActive(true);

        // HasJoystick reads ActiveJoystick, so the per-joystick pass is skipped whenever no
        // joystick is active.
        if (!HasJoystick)
            return;

        foreach (Controller controller in player.controllers.Controllers)
        {
            if (controller.type != ControllerType.Joystick)
                continue;

            // Per joystick, UseRightStick picks between categories 10 and 9, and category 8
            // follows the same choice; for example, true enables 10 and 8 and disables 9.
            bool useRight = SettingsWardrobe.UseRightStick(controller as Joystick);
            player.controllers.maps.SetMapsEnabled(useRight, controller, 10);
            player.controllers.maps.SetMapsEnabled(!useRight, controller, 9);

            player.controllers.maps.SetMapsEnabled(useRight, controller, 8);
        }
    }

    public static void SetModeUI()
    {
        controlMode = ControlModeType.UI;
        if (!IsInitialized)
            return;
        Debug.Log("Setting controller maps to UI Mode");
        DisableGameplayMaps();

        // After DisableGameplayMaps turned off 0, 9 and 10, UI mode keeps category 3 and the
        // confirm/cancel categories on.
        player.controllers.maps.SetMapsEnabled(true, 3);
        SetConfirmCancelMapsActive(true);
        if (!HasJoystick)
            return;

        foreach (Controller controller in player.controllers.Controllers)
        {
            if (controller.type != ControllerType.Joystick)
                continue;
            // If this still isn't right, you need to edit all rewired maps to disable Joystick1
            // so that the individually selected joystick is the only one used.
            if (SettingsWardrobe.UseRightStick(controller as Joystick))
            {
                // Category 8 ends up enabled only on joysticks whose UseRightStick setting is
                // true.
                player.controllers.maps.SetMapsEnabled(true, controller, 8);
            }
            else
            {
                player.controllers.maps.SetMapsEnabled(false, controller, 8);
            }
        }
    }

    private static void DisableUIMaps()
    {
        // Category 8 is turned off on every controller here, while the mode setters re-enable it
        // per joystick.
        SetConfirmCancelMapsActive(false);
        player.controllers.maps.SetMapsEnabled(false, 3);
        player.controllers.maps.SetMapsEnabled(false, 8);
    }

    private static void DisableGameplayMaps()
    {
        player.controllers.maps.SetMapsEnabled(false, 0);
        player.controllers.maps.SetMapsEnabled(false, 9);
        player.controllers.maps.SetMapsEnabled(false, 10);
    }

    /// <summary>
    /// Acts on joystick maps in layout 0 only. When active, category 5 is enabled instead of 4 if
    /// ShouldSwapConfirmCancel is true; when inactive, both are disabled.
    /// </summary>
    public static void SetConfirmCancelMapsActive(bool active)
    {
        bool swapConfirmCancel = ShouldSwapConfirmCancel();
        player.controllers.maps.SetMapsEnabled(active && !swapConfirmCancel, ControllerType.Joystick, 4, 0);
        player.controllers.maps.SetMapsEnabled(active && swapConfirmCancel, ControllerType.Joystick, 5, 0);
    }

    // Since buttons have fixed IDs, we need to swap actions if confirm/cancel green/red colours are swapped
    private static bool ShouldSwapConfirmCancel()
    {
        return false;
    }

    private static void ApplyCurrentMapsToAllControllers()
    {
        // Replays the stored mode; it runs after Initialise sets IsInitialized and on every
        // controller connection.
        switch (controlMode)
        {
            case ControlModeType.GAMEPLAY:
                SetModeGameplay();
                break;
            case ControlModeType.UI:
                SetModeUI();
                break;
            case ControlModeType.REBIND:
                SetModeRebind();
                break;
        }
    }

    private static Controller GetActiveJoystick(Controller excludeJoystick = null)
    {
        if (player.controllers.joystickCount == 0)
            return null;

        // Rewired's last active joystick wins unless it is the excluded one, as during a
        // disconnect; otherwise the first non-null joystick that is not excluded is chosen.
        Controller lastActive = player.controllers.GetLastActiveController<Joystick>();

        if (lastActive != null && lastActive != excludeJoystick)
        {
            return lastActive;
        }

        Controller[] controllers = ReInput.controllers.GetControllers(ControllerType.Joystick);
        for (int i = 0; i < controllers.Length; i++) 
        {
            if (controllers[i] != null && controllers[i] != excludeJoystick)
            {
                return controllers[i];
            }
        }

        return null;
    }

    private static Controller GetActiveController(Controller excludeController = null)
    {
        Controller lastActive = player.controllers.GetLastActiveController();

        // The last active controller comes first, then joystick, keyboard and mouse.
        if (lastActive != null && lastActive != excludeController && IsValidControllerType(lastActive))
        {
            return lastActive;
        }

        // Keyboard 0 and mouse 0 are tried after any joystick, each skipping the excluded
        // controller; the method returns null when every candidate is missing or excluded.
        if (ActiveJoystick != null && ActiveJoystick != excludeController)
        {
            return ActiveJoystick;
        }

        lastActive = player.controllers.GetController(ControllerType.Keyboard, 0);
        if (lastActive != null && lastActive != excludeController)
        {
            return lastActive;
        }

        lastActive = player.controllers.GetController(ControllerType.Mouse, 0);
        if (lastActive != null && lastActive != excludeController)
        {
            return lastActive;
        }

        return null;
    }

    /// <summary>
    /// The argument must be a joystick. Matches the player's joysticks on hardwareTypeGuid,
    /// optionally leaving out the argument itself by id, and returns null rather than an empty list
    /// when nothing matches.
    /// </summary>
    public static List<Controller> GetAllControllersOfSameGUID(Controller controller, bool includeSelf)
    {
        var joystick = controller as Joystick;
        var list = new List<Controller>();
        Guid guid = joystick.hardwareTypeGuid;
        
        foreach (Joystick unknownJoystick in player.controllers.Joysticks)
        {
            if (unknownJoystick != null && unknownJoystick.hardwareTypeGuid == guid)
            {
                if (!includeSelf && unknownJoystick.id == controller.id)
                    continue;

                list.Add(unknownJoystick);
            }
        }

        if (list.Count == 0)
            return null;

        return list;
    }

    public static bool UsesDefaultMapping(Controller controller)
    {
        // Any non-joystick counts as default, and a joystick with the right-stick setting never
        // does; the rest compare the player's category 0, layout 0 element maps against Rewired's
        // default instance for that controller.
        if (controller.type != ControllerType.Joystick)
            return true;

        if (SettingsWardrobe.UseRightStick(controller as Joystick))
            return false;

        ControllerMap defaultMap = ReInput.mapping.GetControllerMapInstance(controller, 0, 0);

        List<ActionElementMap> defaultElementMaps = new List<ActionElementMap>();
        defaultElementMaps.AddRange(defaultMap.AllMaps);

        List<ActionElementMap> playerElementMaps = new List<ActionElementMap>();
        foreach (ControllerMap map in player.controllers.maps.GetMaps(controller))
        {
            if (map.categoryId != 0 || map.layoutId != 0)
                continue;

            playerElementMaps.AddRange(map.AllMaps);
        }

        // The lists are compared as multisets: the counts must match, then each player element
        // removes one equal default element.
        if (defaultElementMaps.Count != playerElementMaps.Count)
            return false;

        // Example: default {A, B, B} and player {B, A, B} match because every removal succeeds,
        // while player {A, A, B} fails when the second A finds no A left.
        for(int i = 0; i < playerElementMaps.Count; i++)
        {
            int foundIndex = -1;
            for (int j = defaultElementMaps.Count - 1; j >= 0; j--)
            {
                if (ActionElementMapEquals(playerElementMaps[i], defaultElementMaps[j]))
                {
                    foundIndex = j;
                    break;
                }   
            }
            if (foundIndex == -1)
                return false;

            defaultElementMaps.RemoveAt(foundIndex);
        }
        if(defaultElementMaps.Count != 0)
            return false;

        return true;

    }
    
    private static bool ActionElementMapEquals(ActionElementMap a1, ActionElementMap a2)
    {
        // Only these six fields decide equality; any other ActionElementMap property is ignored.
        if (a1.actionId == a2.actionId
            && a1.keyCode == a2.keyCode
            && a1.elementIdentifierId == a2.elementIdentifierId
            && a1.axisType == a2.axisType
            && a1.axisContribution == a2.axisContribution
            && a1.axisRange == a2.axisRange)
            return true;

        return false;
    }

    /// <summary>
    /// Despite the name, this returns true when exactly one side is null. Two nulls return false.
    /// </summary>
    public static bool HardwareTypeEquals(Controller c1, Controller c2)
    {
        if (c1 == null && c2 == null)
            return false;
        if (c1 == null || c2 == null)
            return true;
        if (c1.type != c2.type)
            return false;
        // Non-joysticks of the same type, such as two keyboards, always count as equal; joysticks
        // must also share hardwareTypeGuid.
        return c1.type != ControllerType.Joystick || (c1 as Joystick).hardwareTypeGuid == (c2 as Joystick).hardwareTypeGuid;
    }

    private static void LoadOrCopyMapping(Controller controller)
    {
        Guid guid = (controller as Joystick).hardwareTypeGuid;
        var joysticks = GetAllControllersOfSameGUID(controller, false);

        bool copied = false;
        // Copies from the first other joystick of the same hardware type; LoadController is used
        // when there is none or its maps are empty.
        if (joysticks != null && joysticks.Count > 0)
        {
            copied = CopyJoystickMaps(controller, joysticks[0]);
        }

        if (!copied)
        {
            RebindDataManager.LoadController(controller);
        }
    }

    private static bool CopyJoystickMaps(Controller to, Controller from)
    {
        var helper = player.controllers.maps;
        var maps = helper.GetMaps(from);
        // Returns false without touching the target when the source has no maps; otherwise clears
        // the target's maps first so the copies do not stack on existing ones.
        if (maps != null && maps.Count > 0)
        {
            helper.ClearMapsForController(to.type, to.id, false);
            foreach (var map in maps)
            {
                // Each map keeps its enabled flag, and OnControllerConnected then reapplies the
                // current mode over these copies.
                helper.AddMap(to, map, map.enabled);
            }

            return true;
        }
        return false;
    }
}
