// Stand-in for the Rewired input library (not the real library): ReInput, the entry point, plus a small host-facing setup and input API.
//
// The real library reads its actions, players, categories, layouts and default maps from editor
// data; here the host gives them in code before Initialize (stand-in additions, not in the real API):
//   ReInput.DefineAction(int id, string name, InputActionType type = Button, int behaviorId = 0)
//   ReInput.DefineInputBehavior(int id, string name) -> InputBehavior (set its fields)
//   ReInput.DefinePlayer(int id, string name)            // a "SYSTEM" player (id 9999999) is added if none is defined
//   ReInput.DefineMapCategory(int id, string name)       // e.g. 0 "Default"
//   ReInput.DefineLayout(int id, string name)            // e.g. 0 "Default"; shared by all controller types
//   ReInput.DefineMap(int playerId, ControllerType type, int categoryId, int layoutId, bool enabled) -> ControllerMap
//       a default map: fill it with map.AddKey(KeyboardKeyCode, actionId, Pole) or
//       map.AddElement(elementId, actionId, AxisRange, Pole, invert) (mouse/joystick element ids: see Mouse, Joystick)
//   ReInput.Initialize()   // isReady; every player gets the keyboard and the mouse with its default maps; InitializedEvent
// Input, each frame:
//   ReInput.controllers.Keyboard.SetKey(KeyboardKeyCode, bool); any controller's SetElementValue(int elementId, float)
//   ReInput.ConnectJoystick(string name, Guid hardwareTypeGuid) -> Joystick (to the first non-system player; ControllerConnectedEvent,
//       then it becomes the last active controller); joystick.SetAxis(int elementId, float)
//   ReInput.DisconnectJoystick(int joystickId)   // ControllerPreDisconnectEvent, removal, ControllerDisconnectedEvent
//   ReInput.Update()       // once per frame before the scripts' Update: takes the values set since the last call, works out
//                          // press edges, the last active controller (delegates fire when it changes), and runs InputMappers
//   ReInput.Shutdown()     // PreShutDownEvent, then forgets everything (definitions, players, controllers, event handlers)
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired.Data;

namespace Rewired
{
    public static class ReInput
    {
        public const int SystemPlayerId = 9999999;
        internal static UserData data = new UserData();
        internal static readonly List<InputMapper> mappers = new List<InputMapper>();
        private static readonly List<Controller> all = new List<Controller>();
        private static readonly List<Player> allPlayers = new List<Player>();
        private static readonly List<ActiveControllerChangedDelegate> activeChanged = new List<ActiveControllerChangedDelegate>();
        private static Controller lastActive;
        private static long tick;

        public static bool isReady { get; private set; }
        public static event Action InitializedEvent;
        public static event Action PreShutDownEvent;
        public static event Action ShutDownEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerPreDisconnectEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;
        public static PlayerHelper players { get; } = new PlayerHelper();
        public static ControllerHelper controllers { get; } = new ControllerHelper();
        public static MappingHelper mapping { get; } = new MappingHelper();

        public static InputAction DefineAction(int id, string name, InputActionType type = InputActionType.Button, int behaviorId = 0)
        {
            var a = new InputAction { id = id, name = name, descriptiveName = name, type = type, behaviorId = behaviorId };
            data.actions.Add(a);
            return a;
        }

        public static InputBehavior DefineInputBehavior(int id, string name)
        {
            var b = mapping.GetInputBehavior(id);
            b.name = name;
            return b;
        }

        public static Player DefinePlayer(int id, string name)
        {
            var p = new Player(id, name);
            allPlayers.Add(p);
            return p;
        }

        public static void DefineMapCategory(int id, string name) => data.mapCategories.Add(new InputMapCategory { id = id, name = name });
        public static void DefineLayout(int id, string name) => data.layouts.Add(new InputLayout { id = id, name = name });

        public static ControllerMap DefineMap(int playerId, ControllerType type, int categoryId, int layoutId, bool enabled)
        {
            var map = new ControllerMap { controllerType = type, categoryId = categoryId, layoutId = layoutId, enabled = enabled };
            map.sourceMapId = map.id;
            map.name = (mapping.GetMapCategory(categoryId)?.name ?? "") + "_" + (mapping.GetLayout(type, layoutId)?.name ?? "");
            data.defaultMaps.Add(new UserData.DefaultMap { playerId = playerId, map = map });
            return map;
        }

        public static void Initialize()
        {
            if (!allPlayers.Any(p => p.isSystem)) DefinePlayer(SystemPlayerId, "SYSTEM");
            all.Add(new Keyboard());
            all.Add(new Mouse());
            foreach (var p in allPlayers)
                foreach (var c in all) p.controllers.AddController(c, false);
            isReady = true;
            InitializedEvent?.Invoke();
        }

        public static Joystick ConnectJoystick(string name, Guid hardwareTypeGuid)
        {
            int id = 0;
            while (controllers.GetJoystick(id) != null) id++;
            var j = new Joystick(id, name, hardwareTypeGuid);
            all.Add(j);
            players.Players.OrderBy(p => p.id).First().controllers.AddController(j, false);
            ControllerConnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(j));
            j.lastActiveTick = ++tick;
            SetLastActive(j);
            return j;
        }

        public static void DisconnectJoystick(int joystickId)
        {
            var j = controllers.GetJoystick(joystickId);
            if (j == null) return;
            var args = new ControllerStatusChangedEventArgs(j);
            ControllerPreDisconnectEvent?.Invoke(args);
            foreach (var p in allPlayers) p.controllers.RemoveController(j);
            all.Remove(j);
            j.isConnected = false;
            if (lastActive == j) lastActive = all.Where(c => c.lastActiveTick > 0).OrderByDescending(c => c.lastActiveTick).FirstOrDefault();
            ControllerDisconnectedEvent?.Invoke(args);
        }

        public static void Update()
        {
            if (!isReady) return;
            tick++;
            Controller active = null;
            foreach (var c in all)
                if (c.Tick()) { c.lastActiveTick = tick; active = c; }
            if (active != null) SetLastActive(active);
            float time = UnityEngine.Time.unscaledTime;
            foreach (var p in allPlayers) p.Tick(time);
            foreach (var m in mappers.ToArray()) m.Poll();
        }

        public static void Shutdown()
        {
            PreShutDownEvent?.Invoke();
            ShutDownEvent?.Invoke();
            isReady = false;
            data = new UserData();
            mappers.Clear(); all.Clear(); allPlayers.Clear(); activeChanged.Clear();
            lastActive = null;
            InitializedEvent = PreShutDownEvent = ShutDownEvent = null;
            ControllerConnectedEvent = ControllerPreDisconnectEvent = ControllerDisconnectedEvent = null;
        }

        private static void SetLastActive(Controller c)
        {
            if (c == lastActive) return;
            lastActive = c;
            foreach (var d in activeChanged.ToArray()) d(c);
        }

        internal static ControllerMap FindDefault(int playerId, ControllerType type, int categoryId, int layoutId)
        {
            var found = data.defaultMaps.Where(d => d.map.controllerType == type && d.map.categoryId == categoryId && d.map.layoutId == layoutId).ToList();
            return (found.FirstOrDefault(d => d.playerId == playerId) ?? found.FirstOrDefault())?.map;
        }

        public class PlayerHelper
        {
            public IList<Player> Players => allPlayers.Where(p => !p.isSystem).ToArray();
            public IList<Player> AllPlayers => allPlayers.ToArray();
            public Player GetPlayer(int playerId) => allPlayers.FirstOrDefault(p => p.id == playerId);
            public Player GetPlayer(string name) => allPlayers.FirstOrDefault(p => p.name == name);
            /// <summary>The players other than SYSTEM; with controllersOnly, those that have a controller.</summary>
            public IList<Player> GetPlayers(bool controllersOnly = false) => Players.Where(p => !controllersOnly || p.controllers.controllerCount > 0).ToList();
        }

        public class ControllerHelper
        {
            public IList<Controller> Controllers => all.ToArray();
            public Keyboard Keyboard => all.OfType<Keyboard>().FirstOrDefault();
            public Mouse Mouse => all.OfType<Mouse>().FirstOrDefault();
            public IList<Joystick> Joysticks => all.OfType<Joystick>().ToArray();
            public Controller[] GetControllers(ControllerType controllerType) => all.Where(c => c.type == controllerType).ToArray();
            public Joystick GetJoystick(int joystickId) => all.OfType<Joystick>().FirstOrDefault(j => j.id == joystickId);
            public void AddLastActiveControllerChangedDelegate(ActiveControllerChangedDelegate callback) => activeChanged.Add(callback);
            public void RemoveLastActiveControllerChangedDelegate(ActiveControllerChangedDelegate callback) => activeChanged.Remove(callback);
        }

        public class MappingHelper
        {
            public InputAction GetAction(int actionId) => data.actions.FirstOrDefault(a => a.id == actionId);
            public InputMapCategory GetMapCategory(int categoryId) => data.mapCategories.FirstOrDefault(c => c.id == categoryId);
            public InputMapCategory GetMapCategory(string name) => data.mapCategories.FirstOrDefault(c => c.name == name);
            public InputLayout GetLayout(ControllerType controllerType, int layoutId) => data.layouts.FirstOrDefault(l => l.id == layoutId);
            public InputLayout GetLayout(ControllerType controllerType, string name) => data.layouts.FirstOrDefault(l => l.name == name);

            /// <summary>The behavior with that id; one with the default values is made when it is asked for first.</summary>
            public InputBehavior GetInputBehavior(int inputBehaviorId)
            {
                var b = data.behaviors.FirstOrDefault(x => x.id == inputBehaviorId);
                if (b == null) data.behaviors.Add(b = new InputBehavior { id = inputBehaviorId });
                return b;
            }

            /// <summary>A fresh copy of the default map for the controller's type (not attached to it).</summary>
            public ControllerMap GetControllerMapInstance(Controller controller, int categoryId, int layoutId)
            {
                var map = FindDefault(-1, controller.type, categoryId, layoutId)?.Copy();
                if (map != null) { map.controllerId = controller.id; map.hardwareGuid = (controller as Joystick)?.hardwareTypeGuid ?? Guid.Empty; }
                return map;
            }

            /// <summary>Every joystick shares the joystick default maps.</summary>
            public ControllerMap GetJoystickMapInstance(Guid joystickHardwareTypeGuid, int categoryId, int layoutId)
            {
                var map = FindDefault(-1, ControllerType.Joystick, categoryId, layoutId)?.Copy();
                if (map != null) map.hardwareGuid = joystickHardwareTypeGuid;
                return map;
            }

            /// <summary>The gamepad template map: the joystick default map, by element id (identity template).</summary>
            public ControllerTemplateMap GetControllerTemplateMapInstance(Guid templateTypeGuid, int categoryId, int layoutId)
            {
                var map = FindDefault(-1, ControllerType.Joystick, categoryId, layoutId);
                return map == null ? null : new ControllerTemplateMap
                {
                    categoryId = categoryId, layoutId = layoutId,
                    ElementMaps = map.AllMaps.Select(m => new ControllerTemplateActionElementMap
                    { actionId = m.actionId, elementIdentifierId = m.elementIdentifierId, axisRange = m.axisRange, axisContribution = m.axisContribution, invert = m.invert }).ToList()
                };
            }
        }
    }
}
