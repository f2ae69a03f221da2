// Stand-in for the UnityEngine engine API (not the real engine): renderers, shaders, textures,
// quality settings and particle systems. Plain: they keep what is set and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Vector4> globals = new Dictionary<string, Vector4>();

        public static void SetGlobalVector(string name, Vector4 value) => globals[name] = value;
        public static Vector4 GetGlobalVector(string name) => globals.TryGetValue(name, out Vector4 v) ? v : default(Vector4);
    }

    /// <summary>Draws nothing; its bounds are an empty box at the transform's position.</summary>
    public class Renderer : Component
    {
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public static class QualitySettings
    {
        public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 5;
        public static float shadowDistance = 150f;
        public static float shadowNearPlaneOffset = 3f;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, names.Length - 1);
    }

    /// <summary>Emits nothing; alive while playing (from Play until Stop).</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true) => isPlaying = true;
        public void Stop(bool withChildren = true) => isPlaying = false;
        public bool IsAlive(bool withChildren = true) => isPlaying;
    }
}
