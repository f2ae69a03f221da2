// Stand-in for the UnityEngine engine API (not the real engine): ScriptableObject, Random, Input, Cursor, Screen, and the small sub-namespaces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A data object not attached to a GameObject.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        /// <summary>Creates the object and sends it Awake and OnEnable.</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Cloner.FillSerializedDefaults(so);
            EngineLoop.Send(so, "Awake", null, false);
            EngineLoop.Send(so, "OnEnable", null, false);
            return so;
        }
    }

    /// <summary>Seedable xorshift128 generator (the same kind the engine uses), seeded with 0 at start.</summary>
    public static class Random
    {
        [Serializable]
        public struct State { internal uint s0, s1, s2, s3; }

        static State current;

        static Random() { InitState(0); }

        public static State state { get { return current; } set { current = value; } }

        public static void InitState(int seed)
        {
            current.s0 = (uint)seed;
            current.s1 = current.s0 * 1812433253u + 1u;
            current.s2 = current.s1 * 1812433253u + 1u;
            current.s3 = current.s2 * 1812433253u + 1u;
        }

        static uint Next()
        {
            uint t = current.s0 ^ (current.s0 << 11);
            current.s0 = current.s1;
            current.s1 = current.s2;
            current.s2 = current.s3;
            current.s3 = current.s3 ^ (current.s3 >> 19) ^ t ^ (t >> 8);
            return current.s3;
        }

        /// <summary>A float in [0, 1].</summary>
        public static float value => (Next() & 0x7FFFFF) / 8388607f;

        /// <summary>A float in [min, max].</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>An int in [min, max) (min when max &lt;= min).</summary>
        public static int Range(int min, int max) => max <= min ? min : min + (int)(Next() % (uint)(max - min));
    }

    /// <summary>Mouse position in pixels; the host sets it.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }

    public enum CursorMode { Auto }

    /// <summary>Keeps what is set.</summary>
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    /// <summary>A 1920x1080 screen that keeps what is set; a 4:3 resolution is on offer beside the 16:9 ones.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;

        /// <summary>The resolutions on offer, lowest first.</summary>
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1024, height = 768 },
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 },
        };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A list of listeners called in order by Invoke.</summary>
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>A scene known by its path; valid while loaded.</summary>
    public struct Scene
    {
        public string path { get; internal set; }
        public bool IsValid() => path != null;
    }

    /// <summary>
    /// Loads the scenes that the host registered by path: loading one runs its builder, as the engine
    /// reads a scene file, and each object made meanwhile belongs to it; unloading destroys them.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly List<string> loaded = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string loading;

        /// <summary>The host's part: what loading the scene at this path builds.</summary>
        public static void Register(string scenePath, Action build) => builders[scenePath] = build;

        public static void LoadScene(string scenePath, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!builders.TryGetValue(scenePath, out var build))
            {
                Debug.LogError("Scene '" + scenePath + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Console.WriteLine("[scene] loaded " + scenePath);
            loaded.Add(scenePath);
            loading = scenePath;
            try { build(); }
            finally { loading = null; }
            // As in the engine, a scene loaded during a frame takes part from the next one.
            EngineLoop.loadedThisFrame.Add(scenePath);
        }

        public static AsyncOperation UnloadSceneAsync(string scenePath)
        {
            if (!loaded.Remove(scenePath)) return null;
            Console.WriteLine("[scene] unloaded " + scenePath);
            foreach (var go in EngineLoop.objects.ToArray())
                if (go.scenePath == scenePath) EngineLoop.DestroyNow(go);
            return new AsyncOperation();
        }

        public static Scene GetSceneByPath(string scenePath) => new Scene { path = loaded.Contains(scenePath) ? scenePath : null };
    }
}

namespace UnityEngine
{
    /// <summary>An engine operation's handle; here each one is done when returned.</summary>
    public class AsyncOperation : YieldInstruction { }
}

namespace UnityEngine.Assertions
{
    /// <summary>Only here for its namespace, which src imports and does not use.</summary>
    public static class Assert
    {
    }
}

namespace UnityEngine.Scripting
{
    /// <summary>Marks code that stripping must keep (no effect here).</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { }
}
