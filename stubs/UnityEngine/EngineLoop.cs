// Stand-in for the UnityEngine engine API (not the real engine): the frame loop the host drives, message dispatch, destroy, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's player loop, driven by the host. One RunFrame: Time advances 0.02 s; Start for components not yet
    /// started; FixedUpdate and Physics.Simulate (one fixed step; none while timeScale is 0); Update; coroutines;
    /// LateUpdate; OnGUI; WaitForEndOfFrame coroutines; then objects destroyed this frame are removed.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> messageCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        internal static int suspended;
        internal static readonly HashSet<string> loadedThisFrame = new HashSet<string>();

        public static void RunFrame()
        {
            Time.Advance();
            // The input library reads its controllers once a frame, before the scripts run.
            Rewired.ReInput.Update();
            loadedThisFrame.Clear();
            foreach (var b in behaviours.ToArray()) EnsureStarted(b);
            // Runs exactly one FixedUpdate pass and one physics step of Time.fixedDeltaTime per
            // frame, whereas Unity runs as many fixed steps as the elapsed game time holds, which
            // may be none or several.
            if (Time.timeScale > 0f)
            {
                Time.inFixedStep = true;
                try
                {
                    Pass("FixedUpdate");
                    Physics.Simulate(Time.fixedDeltaTime);
                }
                catch (Exception e) { Debug.LogError("Exception in Physics.Simulate: " + Describe(e)); }
                finally { Time.inFixedStep = false; }
            }
            Pass("Update");
            ResumeCoroutines(false);
            Pass("LateUpdate");
            // Each behaviour gets one OnGUI call per frame here, whereas Unity calls OnGUI at
            // least twice a frame, for layout and repaint, and again for each input event.
            Pass("OnGUI");
            ResumeCoroutines(true);
            // Due destroys happen only after the end-of-frame coroutines have resumed, whereas
            // Unity removes destroyed objects after the update loop and before rendering, so
            // before WaitForEndOfFrame resumes.
            var due = pendingDestroy.FindAll(p => p.Value <= Time.time + 1e-4f);
            pendingDestroy.RemoveAll(p => p.Value <= Time.time + 1e-4f);
            foreach (var p in due) DestroyNow(p.Key);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) RunFrame();
        }

        /// <summary>Destroys every object at once (OnDisable/OnDestroy sent), drops coroutines and pending destroys, and resets Time and the loaded scenes.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.transform.parentRef == null) DestroyNow(go);
            foreach (var go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            suspended = 0;
            Time.Reset();
            SceneManagement.SceneManager.loaded.Clear();
            Application.quitRequested = false;
        }

        static void EnsureStarted(MonoBehaviour b)
        {
            if (!b.enabledState || b.started || (b.gameObject.scenePath != null && loadedThisFrame.Contains(b.gameObject.scenePath))) return;
            b.started = true;
            Send(b, "Start", null, false);
        }

        static void Pass(string message)
        {
            foreach (var b in behaviours.ToArray())
            {
                EnsureStarted(b);
                if (b.enabledState && b.started) Send(b, message, null, false);
            }
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- active state ----

        /// <summary>Brings the components of go and its descendants in line with their active/enabled state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (suspended > 0 || go.destroyed) return;
            foreach (var c in go.components.ToArray()) RefreshComponent(c);
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        /// <summary>Awake the first time the object is active; OnEnable/OnDisable when active-and-enabled changes.</summary>
        internal static void RefreshComponent(Component c)
        {
            if (suspended > 0 || c.destroyed) return;
            if (c.gameObject.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null, false);
            }
            bool active = !c.destroyed && c.gameObject.activeInHierarchy;
            if (c is Behaviour b && b.enabledState != (active && b.enabledValue))
            {
                b.enabledState = !b.enabledState;
                Send(c, b.enabledState ? "OnEnable" : "OnDisable", null, false);
            }
            if (!active && c is MonoBehaviour mb) StopAllCoroutines(mb);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay) => pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                CollectTree(go, all);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray()) Disable(c);
                // What OnDisable moved out of the tree stays.
                all.Clear();
                CollectTree(go, all);
                foreach (var g in all)
                {
                    foreach (var c in g.components.ToArray()) Finish(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parentRef?.children.Remove(go.transform);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                Disable(c);
                Finish(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                Send(obj, "OnDisable", null, false);
                Send(obj, "OnDestroy", null, false);
                obj.destroyed = true;
            }
        }

        static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var child in go.transform.children) CollectTree(child.gameObject, all);
        }

        static void Disable(Component c)
        {
            if (c is Behaviour b && b.enabledState)
            {
                b.enabledState = false;
                Send(c, "OnDisable", null, false);
            }
        }

        static void Finish(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken) Send(c, "OnDestroy", null, false);
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopAllCoroutines(mb);
                behaviours.Remove(mb);
            }
        }

        // ---- messages ----

        /// <summary>Calls the named method (any access, declared here or in a base class) if the target has one; logs and swallows its exception.</summary>
        internal static bool Send(Object target, string name, object arg, bool allowArgument)
        {
            var method = FindMessage(target.GetType(), name, arg, allowArgument);
            if (method == null) return false;
            try
            {
                var args = method.GetParameters().Length == 0 ? null : new[] { arg };
                if (method.Invoke(target, args) is IEnumerator routine && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
                    StartCoroutine(mb, routine, null);
            }
            catch (TargetInvocationException e) { LogException(target, name, e.InnerException); }
            return true;
        }

        static MethodInfo FindMessage(Type type, string name, object arg, bool allowArgument)
        {
            if (!messageCache.TryGetValue(type, out var byName)) messageCache[type] = byName = new Dictionary<string, MethodInfo[]>();
            if (!byName.TryGetValue(name, out var candidates))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
                byName[name] = candidates = list.ToArray();
            }
            if (allowArgument && arg != null)
                foreach (var m in candidates)
                    if (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) return m;
            foreach (var m in candidates) if (m.GetParameters().Length == 0) return m;
            if (allowArgument && arg == null)
                foreach (var m in candidates) if (!m.GetParameters()[0].ParameterType.IsValueType) return m;
            return null;
        }

        static void LogException(Object target, string where, Exception e) =>
            Debug.LogError("Exception in " + target.GetType().Name + "." + where + ": " + Describe(e));

        static string Describe(Exception e)
        {
            // As the engine's log does: the message, then the whole stack trace.
            return e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine nestedIn)
        {
            var co = new Coroutine(owner, routine, nestedIn);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null || co.done) return;
            co.done = true;
            coroutines.Remove(co);
            foreach (var c in coroutines.ToArray()) if (c.nestedIn == co) StopCoroutine(c);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines.ToArray()) if (ReferenceEquals(c.owner, owner)) StopCoroutine(c);
        }

        /// <summary>Runs the routine to its next yield; a yielded IEnumerator runs nested, and the parent goes on when it ends.</summary>
        static void Step(Coroutine co)
        {
            while (true)
            {
                co.lastStepFrame = Time.frameCount;
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e) { LogException(co.owner, "coroutine", e); more = false; }
                if (co.done) return;
                if (!more)
                {
                    StopCoroutine(co);
                    foreach (var parent in coroutines.ToArray()) if (!parent.done && ReferenceEquals(parent.waitFor, co)) Step(parent);
                    return;
                }
                var yielded = co.routine.Current;
                if (yielded is IEnumerator nested)
                {
                    var child = new Coroutine(co.owner, nested, co);
                    coroutines.Add(child);
                    Step(child);
                    if (child.done) continue;
                    yielded = child;
                }
                co.waitFor = yielded;
                return;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                // Only WaitForEndOfFrame, a Coroutine and an IEnumerator get a meaning in this
                // stub, and any other yielded value resumes on the next frame's pass, whereas
                // Unity's WaitForSeconds and WaitForFixedUpdate wait for time or the fixed step.
                if (co.done || (co.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && co.lastStepFrame == Time.frameCount) continue;
                if (co.waitFor is Coroutine other && !other.done) continue;
                Step(co);
            }
        }
    }

    /// <summary>Base of the values a coroutine can yield to wait.</summary>
    public class YieldInstruction { }

    /// <summary>A running coroutine (StartCoroutine's result); yield it to wait for it to end.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly Coroutine nestedIn;
        internal object waitFor;
        internal int lastStepFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, Coroutine nestedIn)
        {
            this.owner = owner;
            this.routine = routine;
            this.nestedIn = nestedIn;
        }
    }

    /// <summary>Resumes after OnGUI, at the end of the frame.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A wait that lasts while keepWaiting is true (checked once a frame).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }

    /// <summary>Waits the given seconds of unscaled time.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float waitUntil = -1f;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0f) waitUntil = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < waitUntil - 1e-4f;
                if (!wait) waitUntil = -1f;
                return wait;
            }
        }
    }
}
