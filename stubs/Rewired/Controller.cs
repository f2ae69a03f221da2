// Stand-in for the Rewired input library (not the real library): controllers (keyboard, mouse, joysticks), their elements and the gamepad template.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick, Custom }
    public enum ControllerElementType { Axis, Button }
    public enum AxisRange { Full, Positive, Negative }
    public enum Pole { Positive, Negative }
    public enum AxisType { None, Normal, Split }

    public delegate void ActiveControllerChangedDelegate(Controller controller);

    public class ControllerStatusChangedEventArgs : EventArgs
    {
        public Controller controller { get; }
        public int controllerId => controller.id;
        public ControllerType controllerType => controller.type;
        public ControllerStatusChangedEventArgs(Controller controller) { this.controller = controller; }
    }

    /// <summary>What InputMapper found pressed; passed to its isElementAllowedCallback.</summary>
    public struct ControllerPollingInfo
    {
        public bool success;
        public int playerId;
        public Controller controller;
        public int controllerId;
        public ControllerType controllerType;
        public string controllerName;
        public ControllerElementType elementType;
        public int elementIndex;
        public int elementIdentifierId;
        public string elementIdentifierName;
        public Pole axisPole;
        public KeyboardKeyCode keyboardKey;
    }

    /// <summary>
    /// Element values are set by the host (buttons 1/0, axes -1..1) and become visible at the next
    /// ReInput.Update, which keeps this update's and the previous update's values for edges.
    /// </summary>
    public abstract class Controller
    {
        public class Element
        {
            public int id;
            public int index;
            public string name;
            public ControllerElementType type;
        }

        public int id { get; internal set; }
        public ControllerType type { get; internal set; }
        public string name { get; internal set; }
        public string hardwareName => name;
        public bool isConnected { get; internal set; } = true;
        public virtual int templateCount => 0;
        public virtual IList<IControllerTemplate> Templates => new IControllerTemplate[0];
        public IList<Element> Elements => ElementsOf(type);
        internal long lastActiveTick;
        private readonly Dictionary<int, float> raw = new Dictionary<int, float>(), cur = new Dictionary<int, float>(), prev = new Dictionary<int, float>();

        public T GetTemplate<T>() where T : class, IControllerTemplate => Templates.OfType<T>().FirstOrDefault();
        public Element GetElementById(int elementIdentifierId) => FindElement(type, elementIdentifierId);

        /// <summary>Stand-in (host): sets an element's value; seen from the next ReInput.Update.</summary>
        public void SetElementValue(int elementIdentifierId, float value) { raw[elementIdentifierId] = value; }

        internal float Value(int elementIdentifierId, bool previous)
        {
            float v;
            return (previous ? prev : cur).TryGetValue(elementIdentifierId, out v) ? v : 0f;
        }

        /// <summary>Takes the host's values; true when an element changed to a non-zero value.</summary>
        internal bool Tick()
        {
            prev.Clear();
            foreach (var kv in cur) prev[kv.Key] = kv.Value;
            bool active = false;
            foreach (var kv in raw)
            {
                if (kv.Value != 0f && kv.Value != Value(kv.Key, true)) active = true;
                cur[kv.Key] = kv.Value;
            }
            return active;
        }

        // Element tables. Keyboard: one button per KeyboardKeyCode, id = (int)key. Mouse: 0 X, 1 Y,
        // 2 wheel axes, 3.. buttons "Button 0".."Button 4". Joystick: the generic gamepad ids below.
        private static readonly Element[] keyboardElements = Enum.GetValues(typeof(KeyboardKeyCode)).Cast<KeyboardKeyCode>()
            .Where(k => k != KeyboardKeyCode.None).Select((k, i) => new Element { id = (int)k, index = i, name = KeyName(k), type = ControllerElementType.Button }).ToArray();
        private static readonly Element[] mouseElements = new[] { "Mouse Horizontal", "Mouse Vertical", "Mouse Wheel", "Button 0", "Button 1", "Button 2", "Button 3", "Button 4" }
            .Select((n, i) => new Element { id = i, index = i, name = n, type = i < 3 ? ControllerElementType.Axis : ControllerElementType.Button }).ToArray();
        private static readonly string[] gamepadNames = { "Left Stick X", "Left Stick Y", "Right Stick X", "Right Stick Y", "A", "B", null, "X", "Y", null,
            "Left Shoulder", "Left Trigger", "Right Shoulder", "Right Trigger", "Back", "Start", null, "Left Stick Button", "Right Stick Button",
            "D-Pad Up", "D-Pad Right", "D-Pad Down", "D-Pad Left" };
        private static readonly Element[] gamepadElements = gamepadNames.Select((n, i) => new { n, i }).Where(x => x.n != null)
            .Select((x, index) => new Element { id = x.i, index = index, name = x.n, type = x.i < 4 || x.i == 11 || x.i == 13 ? ControllerElementType.Axis : ControllerElementType.Button }).ToArray();

        private static string KeyName(KeyboardKeyCode k)
        {
            string s = k.ToString();
            return s.StartsWith("Alpha") ? s.Substring(5) : Regex.Replace(s, "(?<=[a-z])(?=[A-Z0-9])", " ");
        }

        internal static Element[] ElementsOf(ControllerType t) =>
            t == ControllerType.Keyboard ? keyboardElements : t == ControllerType.Mouse ? mouseElements : gamepadElements;

        internal static Element FindElement(ControllerType t, int elementIdentifierId) => ElementsOf(t).FirstOrDefault(e => e.id == elementIdentifierId);
    }

    public class Keyboard : Controller
    {
        internal Keyboard() { type = ControllerType.Keyboard; name = "Keyboard"; }
        /// <summary>Stand-in (host): press or release a key.</summary>
        public void SetKey(KeyboardKeyCode key, bool down) => SetElementValue((int)key, down ? 1f : 0f);
    }

    public class Mouse : Controller
    {
        internal Mouse() { type = ControllerType.Mouse; name = "Mouse"; }
        /// <summary>Mirrors the engine's Input.mousePosition.</summary>
        public UnityEngine.Vector2 screenPosition => new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);
    }

    /// <summary>
    /// Every joystick has the generic gamepad elements: axes 0 left X, 1 left Y, 2 right X, 3 right Y,
    /// 11 left trigger, 13 right trigger; buttons 4 A, 5 B, 7 X, 8 Y, 10 left shoulder, 12 right
    /// shoulder, 14 back, 15 start, 17/18 stick buttons, 19-22 d-pad up, right, down, left.
    /// </summary>
    public class Joystick : Controller
    {
        private readonly IControllerTemplate[] templates = { new GamepadTemplate() };
        public Guid hardwareTypeGuid { get; }
        public override int templateCount => 1;
        public override IList<IControllerTemplate> Templates => templates;
        /// <summary>Stand-in: the last level set on each motor (nothing vibrates).</summary>
        public readonly float[] vibrationMotorLevels = new float[2];

        internal Joystick(int id, string name, Guid hardwareTypeGuid)
        {
            this.id = id; this.name = name; this.hardwareTypeGuid = hardwareTypeGuid; type = ControllerType.Joystick;
        }

        public void SetVibration(int motorIndex, float motorLevel) => vibrationMotorLevels[motorIndex] = motorLevel;
        public void SetVibration(int motorIndex, float motorLevel, float duration) => SetVibration(motorIndex, motorLevel);
        public float GetVibration(int motorIndex) => vibrationMotorLevels[motorIndex];

        /// <summary>Stand-in (host): set an axis element (-1..1; triggers 0..1).</summary>
        public void SetAxis(int elementIdentifierId, float value) => SetElementValue(elementIdentifierId, value);
    }

    public interface IControllerTemplate
    {
        int GetElementTargets(ActionElementMap actionElementMap, IList<ControllerTemplateElementTarget> results);
    }

    public interface IGamepadTemplate : IControllerTemplate { }

    /// <summary>Identity template: a joystick element maps to the template element with the same id.</summary>
    public class GamepadTemplate : IGamepadTemplate
    {
        public static readonly Guid typeGuid = new Guid("5c2a1f0e-4b7d-4e8a-9c31-7f2d6b8e1a40");

        public int GetElementTargets(ActionElementMap actionElementMap, IList<ControllerTemplateElementTarget> results)
        {
            results.Clear();
            if (actionElementMap == null || actionElementMap.controllerMap.controllerType != ControllerType.Joystick)
                return 0;
            var element = new ControllerTemplateElement { id = actionElementMap.elementIdentifierId, name = actionElementMap.elementIdentifierName };
            results.Add(new ControllerTemplateElementTarget { element = element, axisRange = actionElementMap.axisRange });
            return 1;
        }
    }

    public class ControllerTemplateElement
    {
        public int id;
        public string name;
    }

    public struct ControllerTemplateElementTarget
    {
        public ControllerTemplateElement element;
        public AxisRange axisRange;
    }

    public class ControllerTemplateActionElementMap
    {
        public int actionId;
        public int elementIdentifierId;
        public AxisRange axisRange;
        public Pole axisContribution;
        public bool invert;
    }

    /// <summary>A gamepad template map: the joystick default map's bindings by template element id.</summary>
    public class ControllerTemplateMap
    {
        public int categoryId;
        public int layoutId;
        public IList<ControllerTemplateActionElementMap> ElementMaps { get; internal set; }
    }
}
