// Stand-in for the Rewired input library (not the real library): controller maps (element -> action bindings) and their XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rewired
{
    /// <summary>One binding of a controller element (or keyboard key) to an action.</summary>
    public class ActionElementMap
    {
        internal static int nextId;
        public int id { get; internal set; }
        public int actionId { get; internal set; }
        public ControllerElementType elementType { get; internal set; }
        public int elementIdentifierId { get; internal set; }
        public AxisRange axisRange { get; internal set; }
        public Pole axisContribution { get; internal set; }
        public bool invert { get; internal set; }
        public KeyboardKeyCode keyboardKeyCode { get; internal set; }
        /// <summary>Stand-in: the real one is the engine's KeyCode, whose values are the same.</summary>
        public KeyboardKeyCode keyCode => keyboardKeyCode;
        public ControllerMap controllerMap { get; internal set; }
        public bool enabled { get; set; } = true;
        public AxisType axisType => elementType == ControllerElementType.Button ? AxisType.None : axisRange == AxisRange.Full ? AxisType.Normal : AxisType.Split;
        public string elementIdentifierName => Controller.FindElement(controllerMap.controllerType, elementIdentifierId)?.name ?? "";

        /// <summary>
        /// The assignment's modifierKeyFlags are not kept here, and element maps have no modifier
        /// key members, unlike Rewired, whose ActionElementMap carries the modifier keys of a
        /// keyboard binding.
        /// </summary>
        internal void Set(ElementAssignment a, ControllerType controllerType)
        {
            elementType = controllerType == ControllerType.Keyboard ? ControllerElementType.Button : Controller.FindElement(controllerType, a.elementIdentifierId)?.type ?? a.type;
            elementIdentifierId = a.elementIdentifierId;
            keyboardKeyCode = a.keyboardKey;
            if (controllerType == ControllerType.Keyboard && a.keyboardKey == KeyboardKeyCode.None) keyboardKeyCode = (KeyboardKeyCode)a.elementIdentifierId;
            if (controllerType == ControllerType.Keyboard) elementIdentifierId = (int)keyboardKeyCode;
            actionId = a.actionId;
            axisRange = a.axisRange;
            axisContribution = a.axisContribution;
            invert = a.invert;
        }

        internal ElementAssignment ToAssignment() =>
            new ElementAssignment(elementType, elementIdentifierId, axisRange, actionId, axisContribution, invert) { keyboardKey = keyboardKeyCode };

        /// <summary>This binding's contribution to its action, from the element's current or previous value.</summary>
        internal float Value(Controller c, bool previous)
        {
            if (!enabled) return 0f;
            float raw = c.Value(elementIdentifierId, previous);
            float sign = axisContribution == Pole.Negative ? -1f : 1f;
            if (elementType == ControllerElementType.Button)
                return raw > 0.5f ? sign : 0f;
            float v = axisRange == AxisRange.Full ? raw : sign * Math.Max(0f, axisRange == AxisRange.Positive ? raw : -raw);
            return invert ? -v : v;
        }
    }

    public struct ElementAssignment
    {
        public ControllerElementType type;
        public int elementIdentifierId;
        public AxisRange axisRange;
        public KeyboardKeyCode keyboardKey;
        public ModifierKeyFlags modifierKeyFlags;
        public int actionId;
        public Pole axisContribution;
        public bool invert;
        /// <summary>The element map to replace, or -1.</summary>
        public int elementMapId;

        public ElementAssignment(KeyboardKeyCode keyboardKey, ModifierKeyFlags modifierKeys, int actionId, Pole axisContribution, int elementMapId = -1)
            : this(ControllerElementType.Button, (int)keyboardKey, AxisRange.Full, actionId, axisContribution, false, elementMapId)
        {
            this.keyboardKey = keyboardKey;
            modifierKeyFlags = modifierKeys;
        }

        public ElementAssignment(ControllerElementType elementType, int elementIdentifierId, AxisRange axisRange, int actionId, Pole axisContribution, bool invert, int elementMapId = -1)
        {
            type = elementType;
            this.elementIdentifierId = elementIdentifierId;
            this.axisRange = axisRange;
            keyboardKey = KeyboardKeyCode.None;
            modifierKeyFlags = ModifierKeyFlags.None;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
            this.invert = invert;
            this.elementMapId = elementMapId;
        }
    }

    /// <summary>
    /// A set of bindings for one controller, category and layout. Default maps (defined by the host
    /// with ReInput.DefineMap) have no controller; a player's maps are copies bound to a controller.
    /// </summary>
    public class ControllerMap
    {
        private static int nextId;
        private readonly List<ActionElementMap> elementMaps = new List<ActionElementMap>();
        public int id { get; } = nextId++;
        public int sourceMapId { get; internal set; }
        public int categoryId { get; internal set; }
        public int layoutId { get; internal set; }
        public string name { get; internal set; } = "";
        public bool enabled { get; set; } = true;
        public Controller controller { get; internal set; }
        public ControllerType controllerType { get; internal set; }
        public int controllerId { get; internal set; }
        public Guid hardwareGuid { get; internal set; }
        internal Player owner;

        public IList<ActionElementMap> AllMaps => elementMaps.AsReadOnly();

        public IEnumerable<ActionElementMap> ElementMapsWithAction(int actionId) => elementMaps.Where(m => m.actionId == actionId);
        public ActionElementMap[] GetElementMapsWithAction(int actionId) => ElementMapsWithAction(actionId).ToArray();
        public ActionElementMap GetElementMap(int elementMapId) => elementMaps.FirstOrDefault(m => m.id == elementMapId);
        public bool ContainsElementIdentifier(int elementIdentifierId) => elementMaps.Any(m => m.elementIdentifierId == elementIdentifierId);
        public bool DeleteElementMap(int elementMapId) => elementMaps.RemoveAll(m => m.id == elementMapId) > 0;
        public bool DeleteElementMapsWithAction(int actionId) => elementMaps.RemoveAll(m => m.actionId == actionId) > 0;

        public bool CreateElementMap(ElementAssignment assignment) => CreateElementMap(assignment, out _);
        public bool CreateElementMap(ElementAssignment assignment, out ActionElementMap result)
        {
            result = new ActionElementMap { id = ActionElementMap.nextId++, controllerMap = this };
            result.Set(assignment, controllerType);
            elementMaps.Add(result);
            return true;
        }

        public bool ReplaceElementMap(ElementAssignment assignment, out ActionElementMap result)
        {
            result = GetElementMap(assignment.elementMapId);
            result?.Set(assignment, controllerType);
            return result != null;
        }

        public bool ReplaceOrCreateElementMap(ElementAssignment assignment, out ActionElementMap result) =>
            ReplaceElementMap(assignment, out result) || CreateElementMap(assignment, out result);

        /// <summary>Stand-in (host, default maps): binds a key to an action; Negative gives -1 on an axis action.</summary>
        public ActionElementMap AddKey(KeyboardKeyCode key, int actionId, Pole axisContribution = Pole.Positive)
        {
            CreateElementMap(new ElementAssignment(key, ModifierKeyFlags.None, actionId, axisContribution), out var m);
            return m;
        }

        /// <summary>Stand-in (host, default maps): binds a mouse or joystick element (see Mouse, Joystick for ids).</summary>
        public ActionElementMap AddElement(int elementIdentifierId, int actionId, AxisRange axisRange = AxisRange.Full, Pole axisContribution = Pole.Positive, bool invert = false)
        {
            CreateElementMap(new ElementAssignment(ControllerElementType.Button, elementIdentifierId, axisRange, actionId, axisContribution, invert), out var m);
            return m;
        }

        internal ControllerMap Copy()
        {
            var map = new ControllerMap
            {
                sourceMapId = sourceMapId, categoryId = categoryId, layoutId = layoutId, name = name, enabled = enabled,
                controller = controller, controllerType = controllerType, controllerId = controllerId, hardwareGuid = hardwareGuid
            };
            foreach (var m in elementMaps) map.CreateElementMap(m.ToAssignment());
            return map;
        }

        private static readonly Dictionary<ControllerType, string> rootNames = new Dictionary<ControllerType, string>
        { { ControllerType.Keyboard, "KeyboardMap" }, { ControllerType.Mouse, "MouseMap" }, { ControllerType.Joystick, "JoystickMap" }, { ControllerType.Custom, "CustomControllerMap" } };

        /// <summary>The map as one line of XML; AddMapFromXml reads it back.</summary>
        public string ToXmlString()
        {
            var root = new XElement(rootNames[controllerType], new XAttribute("dataVersion", 1),
                new XElement("sourceMapId", sourceMapId), new XElement("categoryId", categoryId), new XElement("layoutId", layoutId),
                new XElement("name", name), new XElement("hardwareGuid", hardwareGuid), new XElement("enabled", enabled ? "true" : "false"),
                new XElement("elementMaps", elementMaps.Select(m => new XElement("ActionElementMap",
                    new XElement("actionId", m.actionId), new XElement("elementType", (int)m.elementType),
                    new XElement("elementIdentifierId", m.elementIdentifierId), new XElement("axisRange", (int)m.axisRange),
                    new XElement("invert", m.invert ? "true" : "false"), new XElement("axisContribution", (int)m.axisContribution),
                    new XElement("keyboardKeyCode", (int)m.keyboardKeyCode)))));
            return root.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>Reads ToXmlString's format; comments are ignored, and keyboard maps may leave out elementIdentifierId.</summary>
        internal static ControllerMap FromXml(ControllerType type, string xml)
        {
            var root = XElement.Parse(xml);
            Func<XElement, string, int> num = (e, n) => e.Element(n) == null ? 0 : int.Parse(e.Element(n).Value.Trim());
            var map = new ControllerMap
            {
                controllerType = type, sourceMapId = num(root, "sourceMapId"), categoryId = num(root, "categoryId"), layoutId = num(root, "layoutId"),
                name = (string)root.Element("name") ?? "", enabled = ((string)root.Element("enabled") ?? "true").Trim() == "true"
            };
            foreach (var e in root.Element("elementMaps")?.Elements("ActionElementMap") ?? Enumerable.Empty<XElement>())
            {
                int key = num(e, "keyboardKeyCode");
                var a = new ElementAssignment((ControllerElementType)num(e, "elementType"), e.Element("elementIdentifierId") != null ? num(e, "elementIdentifierId") : key,
                    (AxisRange)num(e, "axisRange"), num(e, "actionId"), (Pole)num(e, "axisContribution"), ((string)e.Element("invert") ?? "").Trim() == "true")
                    { keyboardKey = (KeyboardKeyCode)key };
                map.CreateElementMap(a);
            }
            return map;
        }
    }

    public class ControllerMapSaveData
    {
        public ControllerMap map;
        public Controller controller;
        public ControllerType controllerType;
        public int controllerId;
        public int categoryId;
        public int layoutId;
    }

    public class InputMapCategory
    {
        public int id;
        public string name;
        /// <summary>InputMapper looks for conflicts of a map of this category in maps of these categories too (as set in the editor).</summary>
        public IList<int> checkConflictsCategoryIds = new int[0];
    }

    public class InputLayout
    {
        public int id;
        public string name;
    }
}
