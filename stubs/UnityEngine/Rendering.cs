// Stand-in for the UnityEngine engine API (not the real engine): renderers, materials, shaders, textures,
// quality settings and particle systems. Plain: they keep what is set and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Vector4> globals = new Dictionary<string, Vector4>();

        public static Shader Find(string name) => new Shader { name = name };
        public static void SetGlobalVector(string name, Vector4 value) => globals[name] = value;
        public static Vector4 GetGlobalVector(string name) => globals.TryGetValue(name, out Vector4 v) ? v : default(Vector4);
        public static void SetGlobalFloat(string name, float value) => globals[name] = new Vector4(value, 0f, 0f, 0f);
        public static float GetGlobalFloat(string name) => GetGlobalVector(name).x;
    }

    /// <summary>Keeps its shader, texture and named properties.</summary>
    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        readonly Dictionary<string, Vector4> props = new Dictionary<string, Vector4>();

        Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; mainTexture = source.mainTexture; name = source.name;
            props = new Dictionary<string, Vector4>(source.props);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => GetVector(name);
        public void SetVector(string name, Vector4 value) => props[name] = value;
        public Vector4 GetVector(string name) => props.TryGetValue(name, out Vector4 v) ? v : default(Vector4);
        public void SetFloat(string name, float value) => props[name] = new Vector4(value, 0f, 0f, 0f);
        public float GetFloat(string name) => GetVector(name).x;
    }

    /// <summary>Draws nothing; its bounds are an empty box at the transform's position.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];

        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        /// <summary>Same as sharedMaterial (no per-renderer copy is made); created when missing.</summary>
        public Material material
        {
            get => sharedMaterial ?? (sharedMaterial = new Material((Shader)null));
            set => sharedMaterial = value;
        }
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public static class QualitySettings
    {
        public static string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 5;
        public static float shadowDistance = 150f;
        public static float shadowNearPlaneOffset = 3f;
        public static int vSyncCount = 1;

        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, names.Length - 1);
    }

    /// <summary>Emits nothing; alive while playing (from Play until Stop).</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>Total of the counts passed to Emit.</summary>
        public int emitted;

        public void Play(bool withChildren = true) => isPlaying = true;
        public void Stop(bool withChildren = true) => isPlaying = false;
        public void Emit(int count) => emitted += count;
        public bool IsAlive(bool withChildren = true) => isPlaying;
    }
}
