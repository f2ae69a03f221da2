// Stand-in for the Rewired input library (not the real library): players, their controllers and maps, and action reads through the enabled maps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rewired
{
    public enum InputActionType { Axis, Button }

    public class InputAction
    {
        public int id;
        public string name;
        public string descriptiveName;
        public InputActionType type;
        public int behaviorId;
    }

    /// <summary>Per-action timing settings; values in seconds or presses per second.</summary>
    public class InputBehavior
    {
        public int id;
        public string name = "Default";
        public float buttonDeadZone = 0.5f;
        public float buttonDoublePressSpeed = 0.3f;
        public float buttonRepeatRate = 30f;
        public float buttonRepeatDelay = 0f;
    }

    public class Player
    {
        private class ActionState
        {
            public float value, prevValue, lastDownTime = float.NegativeInfinity, nextRepeat, nextNegRepeat;
            public bool pressed, prevPressed, negPressed, prevNegPressed, doublePressDown, repeating, negRepeating;
        }

        private readonly Dictionary<int, ActionState> states = new Dictionary<int, ActionState>();
        public int id { get; }
        public string name { get; }
        public string descriptiveName { get; set; }
        public ControllerHelper controllers { get; }
        internal bool isSystem => name == "SYSTEM";

        internal Player(int id, string name)
        {
            this.id = id; this.name = name; descriptiveName = name;
            controllers = new ControllerHelper(this);
        }

        private ActionState State(int actionId) { ActionState s; states.TryGetValue(actionId, out s); return s ?? new ActionState(); }

        public float GetAxis(int actionId) => State(actionId).value;
        public bool GetButton(int actionId) => State(actionId).pressed;
        public bool GetButtonDown(int actionId) { var s = State(actionId); return s.pressed && !s.prevPressed; }
        public bool GetButtonUp(int actionId) { var s = State(actionId); return !s.pressed && s.prevPressed; }
        public bool GetButtonDoublePressDown(int actionId) => State(actionId).doublePressDown;
        public bool GetButtonRepeating(int actionId) => State(actionId).repeating;
        public bool GetNegativeButtonRepeating(int actionId) => State(actionId).negRepeating;

        /// <summary>
        /// Reads every action through this player's enabled maps: an action takes the binding value of
        /// largest magnitude. Current and previous values both go through the current maps, so enabling
        /// or rebinding a map never makes a press edge by itself.
        /// </summary>
        internal void Tick(float time)
        {
            var cur = new Dictionary<int, float>();
            var prev = new Dictionary<int, float>();
            foreach (var c in controllers.list)
                foreach (var map in controllers.maps.MapsOf(c))
                    if (map.enabled)
                        foreach (var m in map.AllMaps)
                        {
                            Max(cur, m.actionId, m.Value(c, false));
                            Max(prev, m.actionId, m.Value(c, true));
                        }
            foreach (int actionId in cur.Keys.Union(states.Keys).ToList())
            {
                ActionState s;
                if (!states.TryGetValue(actionId, out s)) states[actionId] = s = new ActionState();
                var b = ReInput.mapping.GetInputBehavior(ReInput.mapping.GetAction(actionId)?.behaviorId ?? 0);
                cur.TryGetValue(actionId, out s.value);
                prev.TryGetValue(actionId, out s.prevValue);
                s.pressed = s.value > b.buttonDeadZone;
                s.prevPressed = s.prevValue > b.buttonDeadZone;
                s.negPressed = s.value < -b.buttonDeadZone;
                s.prevNegPressed = s.prevValue < -b.buttonDeadZone;
                s.doublePressDown = false;
                if (s.pressed && !s.prevPressed)
                {
                    s.doublePressDown = time - s.lastDownTime <= b.buttonDoublePressSpeed;
                    s.lastDownTime = s.doublePressDown ? float.NegativeInfinity : time;
                }
                s.repeating = Repeat(s.pressed, s.prevPressed, ref s.nextRepeat, time, b);
                s.negRepeating = Repeat(s.negPressed, s.prevNegPressed, ref s.nextNegRepeat, time, b);
            }
        }

        private static void Max(Dictionary<int, float> values, int actionId, float v)
        {
            float old;
            if (!values.TryGetValue(actionId, out old) || Math.Abs(v) > Math.Abs(old)) values[actionId] = v;
        }

        /// <summary>True on the press, then after buttonRepeatDelay every 1/buttonRepeatRate seconds while held.</summary>
        private static bool Repeat(bool pressed, bool prevPressed, ref float next, float time, InputBehavior b)
        {
            float interval = b.buttonRepeatRate > 0f ? 1f / b.buttonRepeatRate : float.PositiveInfinity;
            if (pressed && !prevPressed)
            {
                next = time + (b.buttonRepeatDelay > 0f ? b.buttonRepeatDelay : interval);
                return true;
            }
            if (!pressed || time < next) return false;
            next = Math.Max(next + interval, time);
            return true;
        }

        public class ControllerHelper
        {
            internal readonly List<Controller> list = new List<Controller>();
            private readonly Player player;
            public MapHelper maps { get; }

            internal ControllerHelper(Player player) { this.player = player; maps = new MapHelper(player); }

            public IList<Controller> Controllers => list.ToArray();
            public IList<Joystick> Joysticks => list.OfType<Joystick>().ToArray();
            public int joystickCount => list.Count(c => c is Joystick);
            public int controllerCount => list.Count;
            public Keyboard Keyboard => list.OfType<Keyboard>().FirstOrDefault();

            public bool ContainsController(ControllerType controllerType, int controllerId) => GetController(controllerType, controllerId) != null;
            public Controller GetController(ControllerType controllerType, int controllerId) => list.FirstOrDefault(c => c.type == controllerType && c.id == controllerId);
            public T GetController<T>(int controllerId) where T : Controller => list.OfType<T>().FirstOrDefault(c => c.id == controllerId);

            /// <summary>The controller of this player that was used last; null when none has been used.</summary>
            public Controller GetLastActiveController() => list.Where(c => c.lastActiveTick > 0).OrderByDescending(c => c.lastActiveTick).FirstOrDefault();
            /// <summary>Stand-in: when none of that kind has been used, the first one the player has.</summary>
            public T GetLastActiveController<T>() where T : Controller => list.OfType<T>().OrderByDescending(c => c.lastActiveTick).FirstOrDefault();
            public Controller GetLastActiveController(ControllerType controllerType) => list.Where(c => c.type == controllerType).OrderByDescending(c => c.lastActiveTick).FirstOrDefault();
            public Controller GetFirstControllerWithTemplate<T>() where T : class, IControllerTemplate => list.FirstOrDefault(c => c.GetTemplate<T>() != null);

            /// <summary>Gives the controller to this player with the player's default maps for its type.</summary>
            public void AddController(Controller controller, bool removeFromOtherPlayers)
            {
                if (removeFromOtherPlayers)
                    foreach (var p in ReInput.players.AllPlayers) if (p != player) p.controllers.RemoveController(controller);
                if (list.Contains(controller)) return;
                list.Add(controller);
                maps.LoadDefaults(controller);
            }

            public bool RemoveController(Controller controller)
            {
                maps.maps.Remove(controller);
                return list.Remove(controller);
            }

            public class MapHelper
            {
                internal readonly Dictionary<Controller, List<ControllerMap>> maps = new Dictionary<Controller, List<ControllerMap>>();
                private readonly Player player;

                internal MapHelper(Player player) { this.player = player; }

                internal List<ControllerMap> MapsOf(Controller c)
                {
                    List<ControllerMap> l;
                    return c != null && maps.TryGetValue(c, out l) ? l : new List<ControllerMap>();
                }

                private IEnumerable<Controller> OfType(ControllerType t) => player.controllers.list.Where(c => c.type == t);
                private Controller Find(ControllerType t, int controllerId) => player.controllers.GetController(t, controllerId);

                /// <summary>Adds a map bound to the controller, replacing one with the same category and layout.</summary>
                private void Put(Controller c, ControllerMap map)
                {
                    if (!maps.ContainsKey(c)) maps[c] = new List<ControllerMap>();
                    maps[c].RemoveAll(m => m.categoryId == map.categoryId && m.layoutId == map.layoutId);
                    map.controller = c;
                    map.controllerType = c.type;
                    map.controllerId = c.id;
                    map.hardwareGuid = (c as Joystick)?.hardwareTypeGuid ?? Guid.Empty;
                    map.owner = player;
                    maps[c].Add(map);
                }

                internal void LoadDefaults(Controller c)
                {
                    MapsOf(c).Clear();
                    foreach (var d in ReInput.data.defaultMaps.Where(d => d.playerId == player.id && d.map.controllerType == c.type))
                        Put(c, d.map.Copy());
                }

                public InputBehavior GetInputBehavior(int inputBehaviorId) => ReInput.mapping.GetInputBehavior(inputBehaviorId);

                public IList<ControllerMap> GetMaps(Controller controller) => MapsOf(controller).ToArray();

                public ControllerMap GetMap(Controller controller, int categoryId, int layoutId) =>
                    MapsOf(controller).FirstOrDefault(m => m.categoryId == categoryId && m.layoutId == layoutId);
                public ControllerMap GetMap(Controller controller, string categoryName, string layoutName)
                {
                    var cat = ReInput.mapping.GetMapCategory(categoryName);
                    var layout = ReInput.mapping.GetLayout(controller?.type ?? ControllerType.Keyboard, layoutName);
                    return cat == null || layout == null ? null : GetMap(controller, cat.id, layout.id);
                }
                public ControllerMap GetMap(ControllerType controllerType, int controllerId, string categoryName, string layoutName) => GetMap(Find(controllerType, controllerId), categoryName, layoutName);
                public ControllerMap GetFirstMapInCategory(Controller controller, int categoryId) => MapsOf(controller).FirstOrDefault(m => m.categoryId == categoryId);

                /// <summary>
                /// userAssignableOnly is ignored and every map of the controller is cleared, unlike
                /// Rewired, where true clears only the maps marked user-assignable.
                /// </summary>
                public void ClearMapsForController(ControllerType controllerType, int controllerId, bool userAssignableOnly) => MapsOf(Find(controllerType, controllerId)).Clear();

                /// <summary>Adds a copy of the map to the controller, replacing the map of the same category and layout.</summary>
                public void AddMap(Controller controller, ControllerMap map, bool startEnabled = true)
                {
                    var copy = map.Copy();
                    copy.enabled = startEnabled;
                    Put(controller, copy);
                }

                /// <summary>Reads XML written by ControllerMap.ToXmlString and adds it like AddMap (enabled state from the XML).</summary>
                public bool AddMapFromXml(ControllerType controllerType, int controllerId, string xml)
                {
                    var c = Find(controllerType, controllerId);
                    if (c == null) return false;
                    Put(c, ControllerMap.FromXml(controllerType, xml));
                    return true;
                }

                /// <summary>
                /// userAssignableMapsOnly is ignored and every map of the controller is returned,
                /// unlike Rewired, where true leaves out maps not marked user-assignable.
                /// </summary>
                public ControllerMapSaveData[] GetMapSaveData(ControllerType controllerType, int controllerId, bool userAssignableMapsOnly)
                {
                    var c = Find(controllerType, controllerId);
                    return MapsOf(c).Select(m => new ControllerMapSaveData
                    { map = m, controller = c, controllerType = c.type, controllerId = c.id, categoryId = m.categoryId, layoutId = m.layoutId }).ToArray();
                }

                /// <summary>Replaces the controller's map of that category and layout with the default map (enabled).</summary>
                public void LoadMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId, bool startEnabled = true)
                {
                    var c = Find(controllerType, controllerId);
                    var d = ReInput.FindDefault(player.id, controllerType, categoryId, layoutId);
                    if (c == null || d == null) return;
                    var copy = d.Copy();
                    copy.enabled = startEnabled;
                    Put(c, copy);
                }

                /// <summary>Puts back the player's default maps on each of its controllers of that type.</summary>
                public void LoadDefaultMaps(ControllerType controllerType)
                {
                    foreach (var c in OfType(controllerType).ToArray()) LoadDefaults(c);
                }

                private IEnumerable<ActionElementMap> WithAction(IEnumerable<Controller> cs, int actionId, bool skipDisabledMaps) =>
                    cs.SelectMany(MapsOf).Where(m => !skipDisabledMaps || m.enabled).SelectMany(m => m.ElementMapsWithAction(actionId));

                public ActionElementMap GetFirstElementMapWithAction(Controller controller, int actionId, bool skipDisabledMaps) =>
                    WithAction(new[] { controller }, actionId, skipDisabledMaps).FirstOrDefault();
                public ActionElementMap GetFirstElementMapWithAction(ControllerType controllerType, int actionId, bool skipDisabledMaps) =>
                    WithAction(OfType(controllerType), actionId, skipDisabledMaps).FirstOrDefault();

                /// <summary>Clears the list, fills it, and returns the count.</summary>
                public int GetElementMapsWithAction(Controller controller, int actionId, bool skipDisabledMaps, List<ActionElementMap> results) =>
                    Fill(results, WithAction(new[] { controller }, actionId, skipDisabledMaps));
                public int GetElementMapsWithAction(ControllerType controllerType, int actionId, bool skipDisabledMaps, List<ActionElementMap> results) =>
                    Fill(results, WithAction(OfType(controllerType), actionId, skipDisabledMaps));

                private static int Fill(List<ActionElementMap> results, IEnumerable<ActionElementMap> found)
                {
                    results.Clear();
                    results.AddRange(found);
                    return results.Count;
                }

                private void SetEnabled(bool state, IEnumerable<Controller> cs, Func<ControllerMap, bool> match)
                {
                    foreach (var m in cs.SelectMany(MapsOf).Where(match)) m.enabled = state;
                }

                public void SetMapsEnabled(bool state, int categoryId) => SetEnabled(state, player.controllers.list, m => m.categoryId == categoryId);
                public void SetMapsEnabled(bool state, Controller controller, int categoryId) => SetEnabled(state, new[] { controller }, m => m.categoryId == categoryId);
                public void SetMapsEnabled(bool state, ControllerType controllerType, int categoryId, int layoutId) => SetEnabled(state, OfType(controllerType), m => m.categoryId == categoryId && m.layoutId == layoutId);
            }
        }
    }
}
