// Stand-in for the Rewired input library (not the real library): InputMapper, which takes the next element pressed as a new binding.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rewired
{
    /// <summary>
    /// While started, each ReInput.Update looks at the context map's controller for an element newly
    /// pressed (a button going down, an axis passing half way) that the options allow. A conflict
    /// with another binding of that element in the player's maps of the same controller and category
    /// (or of a category in its category's checkConflictsCategoryIds) raises ConflictFoundEvent and
    /// waits for its response; otherwise the binding is made,
    /// InputMappedEvent is raised and the mapper stops (StoppedEvent). It also stops after
    /// options.timeout seconds of unscaled time.
    /// </summary>
    public class InputMapper
    {
        public enum ConflictResponse { Cancel, Replace, Add }

        public class Options
        {
            public float timeout = 5f;
            public bool ignoreMouseXAxis = true;
            public bool ignoreMouseYAxis = true;
            public bool allowKeyboardModifierKeyAsPrimary;
            /// <summary>
            /// This stub never reads this option, so a key is never bound together with modifier
            /// keys. In Rewired, true lets a key held with modifiers be assigned as one
            /// combination.
            /// </summary>
            public bool allowKeyboardKeysWithModifiers = true;
            public bool checkForConflicts = true;
            public Predicate<ControllerPollingInfo> isElementAllowedCallback;
        }

        public class Context
        {
            public int actionId;
            public AxisRange actionRange;
            public ActionElementMap actionElementMapToReplace;
            public ControllerMap controllerMap;
        }

        public class InputMappedEventData
        {
            public InputMapper inputMapper;
            public ActionElementMap actionElementMap;
            public ControllerMap controllerMap;
        }

        public class StoppedEventData
        {
            public InputMapper inputMapper;
        }

        public class ElementAssignmentConflictInfo
        {
            public ActionElementMap elementMap;
            public int elementMapId;
            public int actionId;
            public ControllerMap controllerMap;
        }

        public class Assignment
        {
            public InputAction action;
            public ControllerMap controllerMap;
            public ControllerElementType elementType;
            public int elementIdentifierId;
            public KeyboardKeyCode keyboardKey;
            public AxisRange axisRange;
            public Pole axisContribution;
        }

        public class ConflictFoundEventData
        {
            public InputMapper inputMapper;
            public Assignment assignment;
            public IList<ElementAssignmentConflictInfo> conflicts;
            public Action<ConflictResponse> responseCallback;
        }

        public Options options { get; set; } = new Options();
        public bool isRunning { get; private set; }
        public event Action<InputMappedEventData> InputMappedEvent;
        public event Action<StoppedEventData> StoppedEvent;
        public event Action<ConflictFoundEventData> ConflictFoundEvent;
        private Context context;
        private float startTime;
        private bool waitingForResponse;

        public void Start(Context context)
        {
            this.context = context;
            startTime = UnityEngine.Time.unscaledTime;
            waitingForResponse = false;
            isRunning = true;
            if (!ReInput.mappers.Contains(this)) ReInput.mappers.Add(this);
        }

        public void Stop()
        {
            if (!isRunning) return;
            isRunning = false;
            waitingForResponse = false;
            ReInput.mappers.Remove(this);
            StoppedEvent?.Invoke(new StoppedEventData { inputMapper = this });
        }

        public void RemoveAllEventListeners()
        {
            InputMappedEvent = null;
            StoppedEvent = null;
            ConflictFoundEvent = null;
        }

        private static bool IsModifier(int key) => key >= (int)KeyboardKeyCode.RightShift && key <= (int)KeyboardKeyCode.LeftCommand;

        internal void Poll()
        {
            if (!isRunning || waitingForResponse) return;
            var c = context.controllerMap?.controller;
            if (c == null || !c.isConnected || (options.timeout > 0f && UnityEngine.Time.unscaledTime - startTime >= options.timeout))
            {
                Stop();
                return;
            }
            foreach (var e in c.Elements)
            {
                float v = c.Value(e.id, false), pv = c.Value(e.id, true);
                bool isAxis = e.type == ControllerElementType.Axis;
                if (isAxis ? !(Math.Abs(v) >= 0.5f && Math.Abs(pv) < 0.5f) : !(v > 0.5f && pv <= 0.5f)) continue;
                if (c.type == ControllerType.Mouse && ((e.id == 0 && options.ignoreMouseXAxis) || (e.id == 1 && options.ignoreMouseYAxis))) continue;
                if (c.type == ControllerType.Keyboard && !options.allowKeyboardModifierKeyAsPrimary && IsModifier(e.id)) continue;
                var info = new ControllerPollingInfo
                {
                    success = true, playerId = context.controllerMap.owner?.id ?? 0, controller = c, controllerId = c.id, controllerType = c.type,
                    controllerName = c.name, elementType = e.type, elementIndex = e.index, elementIdentifierId = e.id, elementIdentifierName = e.name,
                    axisPole = isAxis && v < 0f ? Pole.Negative : Pole.Positive,
                    keyboardKey = c.type == ControllerType.Keyboard ? (KeyboardKeyCode)e.id : KeyboardKeyCode.None
                };
                if (options.isElementAllowedCallback != null && !options.isElementAllowedCallback(info)) continue;
                Found(info);
                return;
            }
        }

        private void Found(ControllerPollingInfo info)
        {
            var action = ReInput.mapping.GetAction(context.actionId);
            bool fullAxis = info.elementType == ControllerElementType.Axis && action?.type == InputActionType.Axis && context.actionRange == AxisRange.Full;
            var assignment = new Assignment
            {
                action = action ?? new InputAction { id = context.actionId, name = "", descriptiveName = "" },
                controllerMap = context.controllerMap, elementType = info.elementType, elementIdentifierId = info.elementIdentifierId,
                keyboardKey = info.keyboardKey,
                axisRange = info.elementType == ControllerElementType.Button || fullAxis ? AxisRange.Full : info.axisPole == Pole.Negative ? AxisRange.Negative : AxisRange.Positive,
                axisContribution = context.actionRange == AxisRange.Negative ? Pole.Negative : Pole.Positive
            };
            var map = context.controllerMap;
            var category = ReInput.mapping.GetMapCategory(map.categoryId);
            var conflicts = map.owner == null ? new List<ElementAssignmentConflictInfo>() : map.owner.controllers.maps.GetMaps(map.controller)
                .Where(m => m.categoryId == map.categoryId || category != null && category.checkConflictsCategoryIds.Contains(m.categoryId))
                .SelectMany(m => m.AllMaps)
                .Where(m => m != context.actionElementMapToReplace && m.elementIdentifierId == assignment.elementIdentifierId
                    && (m.axisRange == AxisRange.Full || assignment.axisRange == AxisRange.Full || m.axisRange == assignment.axisRange))
                .Select(m => new ElementAssignmentConflictInfo { elementMap = m, elementMapId = m.id, actionId = m.actionId, controllerMap = m.controllerMap }).ToList();
            if (!options.checkForConflicts || conflicts.Count == 0)
            {
                Assign(assignment);
                return;
            }
            waitingForResponse = true;
            Action<ConflictResponse> respond = response =>
            {
                if (!isRunning || !waitingForResponse) return;
                waitingForResponse = false;
                if (response == ConflictResponse.Cancel) { Stop(); return; }
                if (response == ConflictResponse.Replace)
                    foreach (var x in conflicts) x.controllerMap.DeleteElementMap(x.elementMapId);
                Assign(assignment);
            };
            if (ConflictFoundEvent == null) respond(ConflictResponse.Replace);
            else ConflictFoundEvent(new ConflictFoundEventData { inputMapper = this, assignment = assignment, conflicts = conflicts, responseCallback = respond });
        }

        private void Assign(Assignment a)
        {
            var map = context.controllerMap;
            var replace = context.actionElementMapToReplace;
            var ea = new ElementAssignment(a.elementType, a.elementIdentifierId, a.axisRange, a.action.id, a.axisContribution, false,
                replace != null && replace.controllerMap == map ? replace.id : -1) { keyboardKey = a.keyboardKey };
            ActionElementMap result;
            map.ReplaceOrCreateElementMap(ea, out result);
            InputMappedEvent?.Invoke(new InputMappedEventData { inputMapper = this, actionElementMap = result, controllerMap = map });
            Stop();
        }
    }
}
