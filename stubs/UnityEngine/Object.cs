// Stand-in for the UnityEngine engine API (not the real engine): Object (identity, "null" once destroyed, Destroy, Instantiate, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace UnityEngine
{
    /// <summary>Base of every engine object. Compares equal to null once destroyed.</summary>
    public class Object
    {
        static int nextInstanceId;
        readonly int instanceId = ++nextInstanceId;
        internal bool destroyed;
        string objectName = "";

        /// <summary>
        /// Reading or setting name here works even after the object is destroyed, unlike Unity,
        /// which throws when a member of a destroyed object is used.
        /// </summary>
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => instanceId;

        /// <summary>Removes the object at the end of the frame (or after t seconds).</summary>
        public static void Destroy(Object obj, float t = 0f) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t); }

        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }

        public static T Instantiate<T>(T original) where T : Object => Cloner.Clone(original, null, true, null, default(Quaternion));

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Clone(original, parent, false, null, default(Quaternion));

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object => Cloner.Clone(original, parent, instantiateInWorldSpace, null, default(Quaternion));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Cloner.Clone(original, parent, true, position, rotation);

        /// <summary>The first live T on an active object, in creation order.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var o in EngineLoop.FindAll(typeof(T))) return (T)o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var o in EngineLoop.FindAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
    }

    /// <summary>Copies a GameObject hierarchy the way Instantiate does: serialized fields copied, references into the copied hierarchy remapped.</summary>
    static class Cloner
    {
        sealed class RefComparer : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) => ReferenceEquals(a, b);
            public int GetHashCode(Object o) => RuntimeHelpers.GetHashCode(o);
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform), typeof(RectTransform) };

        internal static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion rotation) where T : Object
        {
            var comp = original as Component;
            var source = original as GameObject ?? comp?.gameObject;
            if (source == null)
            {
                var copy = (Object)CreateInstance(original.GetType());
                CopyFields(original, copy, null, 0);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>(new RefComparer());
            GameObject clone;
            EngineLoop.suspended++;
            try
            {
                clone = CopyTree(source, null, map);
                clone.name = source.name + "(Clone)";
                Transform from = source.transform, to = clone.transform;
                if (parent == null || worldStays) { to.localPosition = from.position; to.localRotation = from.rotation; to.localScale = from.lossyScale; }
                foreach (var pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
                if (parent != null) to.SetParent(parent, worldStays);
                if (position.HasValue) { to.position = position.Value; to.rotation = rotation; }
            }
            finally { EngineLoop.suspended--; }
            EngineLoop.Refresh(clone);
            return comp == null ? (T)(Object)clone : (T)map[comp];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.activeSelfValue = src.activeSelf;
            if (src.transform is RectTransform rect) { go.ReplaceTransform(); ((RectTransform)go.transform).sizeDelta = rect.sizeDelta; }
            Transform from = src.transform, to = go.transform;
            to.localPosition = from.localPosition; to.localRotation = from.localRotation; to.localScale = from.localScale;
            if (parent != null) { to.parentRef = parent; parent.children.Add(to); }
            map[src] = go;
            map[from] = to;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = go.AddRaw(c.GetType());
                if (c is Behaviour b) ((Behaviour)nc).enabledValue = b.enabledValue;
                map[c] = nc;
            }
            foreach (var child in from.children) CopyTree(child.gameObject, to, map);
            return go;
        }

        static object CreateInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return FormatterServices.GetUninitializedObject(t); }
        }

        /// <summary>Copies the fields Unity would serialize (public or [SerializeField]; every field of a stand-in type).</summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (var t = src.GetType(); t != null && !engineBases.Contains(t); t = t.BaseType)
            {
                bool standIn = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !IsSerializable(f.FieldType)) continue;
                    if (!standIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        /// <summary>Like the engine's serializer on a new component: null serialized strings, arrays, lists and
        /// [Serializable] classes of game code are filled with empty values.</summary>
        internal static void FillSerializedDefaults(object o, int depth = 0)
        {
            for (var t = o.GetType(); t != null && !engineBases.Contains(t) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var ft = f.FieldType;
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Object).IsAssignableFrom(ft) || !IsSerializable(ft)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    var value = f.GetValue(o);
                    if (ft.IsValueType && !ft.IsPrimitive && !ft.IsEnum && ft.IsSerializable && ft.Assembly != typeof(Object).Assembly && depth < 7)
                    {
                        FillSerializedDefaults(value, depth + 1);
                        f.SetValue(o, value);
                    }
                    if (value != null) continue;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsClass && depth < 7)
                    {
                        var v = CreateInstance(ft);
                        f.SetValue(o, v);
                        if (!(v is IList)) FillSerializedDefaults(v, depth + 1);
                    }
                }
            }
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // A one-dimensional array or a List whose elements are themselves arrays or lists
            // counts as serializable here and is copied, unlike Unity, whose serializer leaves
            // nested containers out.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map != null && map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            // Structs are returned as they are, so an array, list or class held in a serialized
            // struct field ends up shared by original and clone, unlike Unity, whose serializer
            // copies struct fields one by one.
            if (t.IsValueType || v is string) return v;
            if (depth > 10) return null;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var e in list) copy.Add(CopyValue(e, map, depth + 1));
                return copy;
            }
            var obj = CreateInstance(t);
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }
    }
}
