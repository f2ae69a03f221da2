// Stand-in for the UnityEngine engine API (not the real engine): Physics — rigidbodies fall, move by their velocity and
// are moved out of static solids, trigger/collision enter and exit messages when collider shapes start and stop overlapping,
// ray and sphere casts.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// There is no Collide value here. UseGlobal always lets casts hit triggers, as Unity does
    /// while queriesHitTriggers keeps its default of true, but this stub has no such setting to
    /// read.
    /// </summary>
    public enum QueryTriggerInteraction { UseGlobal, Ignore }
    /// <summary>
    /// VelocityChange, which Unity also offers, is absent from this stub.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1, Acceleration = 5 }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer;
        /// <summary>
        /// Only stored: every collision message gets a new Collision whatever this holds, unlike
        /// Unity, which reuses one instance while it is true.
        /// </summary>
        public static bool reuseCollisionCallbacks { get; set; }

        // Overlapping collider pairs of the last step; the value is true for a trigger pair.
        static Dictionary<KeyValuePair<Collider, Collider>, bool> pairs = new Dictionary<KeyValuePair<Collider, Collider>, bool>(new PairComparer());

        /// <summary>One fixed step: moves rigidbodies under gravity, holds jointed bodies within their limit, moves bodies out of static solids, sends enter/exit messages.</summary>
        public static void Simulate(float step)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
                if (rb.gameObject.activeInHierarchy) rb.Step(step);
            foreach (ConfigurableJoint j in Object.FindObjectsOfType<ConfigurableJoint>())
                if (j.gameObject.activeInHierarchy) j.Hold();

            var cols = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.gameObject.activeInHierarchy) cols.Add(c);
            var bodies = new Rigidbody[cols.Count];
            for (int i = 0; i < cols.Count; i++) bodies[i] = cols[i].attachedRigidbody;
            // Contacts: a moving body's solid collider that ends the step inside a solid collider with no body is moved
            // back out the shortest way and loses its velocity into it; it gains no lift, the move out alone takes it up a slope.
            var statics = new List<Collider.Shape>();
            // Only colliders without a rigidbody push bodies out, so two bodies pass through each
            // other and merely get messages, unlike Unity, which separates them.
            for (int i = 0; i < cols.Count; i++)
                if (!cols[i].isTrigger && bodies[i] == null) statics.Add(cols[i].GetShape());
            for (int i = 0; i < cols.Count; i++)
            {
                Rigidbody body = bodies[i];
                if (cols[i].isTrigger || body == null || body.isKinematic) continue;
                Collider.Shape shape = cols[i].GetShape();
                foreach (Collider.Shape s in statics)
                {
                    Vector3 n;
                    float depth = Collider.Penetration(shape, s, out n), into = Vector3.Dot(body.velocity, n);
                    if (depth <= 0) continue;
                    body.transform.position += n * depth;
                    shape = cols[i].GetShape();
                    if (into >= 0) continue;
                    Vector3 v = body.velocity - n * into;
                    v.y = Mathf.Min(v.y, Mathf.Max(body.velocity.y, 0));
                    body.velocity = v;
                }
            }
            var shapes = new Collider.Shape[cols.Count];
            for (int i = 0; i < cols.Count; i++) shapes[i] = cols[i].GetShape();
            var now = new Dictionary<KeyValuePair<Collider, Collider>, bool>(new PairComparer());
            var messages = new List<System.Action>();
            // Only Enter and Exit messages are produced, while Unity also sends OnCollisionStay
            // and OnTriggerStay on every step a pair keeps touching.
            for (int i = 0; i < cols.Count; i++)
                for (int k = i + 1; k < cols.Count; k++)
                {
                    Collider a = cols[i], b = cols[k];
                    Rigidbody ra = bodies[i], rb = bodies[k];
                    if ((ra == null && rb == null) || ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    if (!Collider.Overlap(shapes[i], shapes[k])) continue;
                    var key = new KeyValuePair<Collider, Collider>(a, b);
                    now[key] = trigger;
                    if (!pairs.ContainsKey(key)) messages.Add(() => Send(a, b, trigger, "Enter"));
                }
            foreach (var old in pairs)
            {
                Collider a = old.Key.Key, b = old.Key.Value;
                bool trigger = old.Value;
                // A destroyed, disabled or deactivated collider leaves silently, as in the engine.
                if (!now.ContainsKey(old.Key) && Alive(a) && Alive(b))
                    messages.Add(() => Send(a, b, trigger, "Exit"));
            }
            pairs = now;
            foreach (var m in messages) m();
        }

        static bool Alive(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        static void Send(Collider a, Collider b, bool trigger, string phase)
        {
            SendTo(a, trigger ? (object)b : new Collision(a, b), trigger, phase);
            SendTo(b, trigger ? (object)a : new Collision(b, a), trigger, phase);
        }

        static void SendTo(Collider c, object arg, bool trigger, string phase)
        {
            if (c == null) return;
            string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
            GameObject go = c.gameObject;
            go.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody body = c.attachedRigidbody;
            if (body != null && body.gameObject != go) body.gameObject.SendMessage(name, arg, SendMessageOptions.DontRequireReceiver);
        }

        class PairComparer : IEqualityComparer<KeyValuePair<Collider, Collider>>
        {
            public bool Equals(KeyValuePair<Collider, Collider> x, KeyValuePair<Collider, Collider> y)
            {
                return (ReferenceEquals(x.Key, y.Key) && ReferenceEquals(x.Value, y.Value)) || (ReferenceEquals(x.Key, y.Value) && ReferenceEquals(x.Value, y.Key));
            }
            public int GetHashCode(KeyValuePair<Collider, Collider> p) { return RuntimeHelpers.GetHashCode(p.Key) ^ RuntimeHelpers.GetHashCode(p.Value); }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Cast(origin, 0f, direction, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, 0f, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, radius, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        /// <summary>Nearest hit of a sphere of the given radius (0 for a ray) swept along direction; colliders it starts inside are not hit.</summary>
        static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask, QueryTriggerInteraction qti)
        {
            hit = default(RaycastHit);
            if (direction.sqrMagnitude < 1e-12f) return false;
            direction = direction.normalized;
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && qti == QueryTriggerInteraction.Ignore) continue;
                RaycastHit h;
                if (c.GetShape().Cast(origin, direction, radius, out h) && h.distance <= maxDistance && (!found || h.distance < hit.distance))
                {
                    h.collider = c;
                    hit = h;
                    found = true;
                }
            }
            return found;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
    }

    /// <summary>What a collider receives in OnCollisionEnter/Exit: the other collider.</summary>
    public class Collision
    {
        /// <summary>
        /// This Collision carries no contact points, gameObject or transform, unlike Unity's.
        /// </summary>
        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Vector3 relativeVelocity { get; private set; }

        internal Collision(Collider self, Collider other)
        {
            collider = other;
            Rigidbody a = self.attachedRigidbody, b = other.attachedRigidbody;
            relativeVelocity = (b != null ? b.stepVelocity : Vector3.zero) - (a != null ? a.stepVelocity : Vector3.zero);
        }
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
        int m_Mask;
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(names, layerName); }
        /// <summary>Stand-in addition: the host names the project's layers (set in the editor's tag manager in the engine).</summary>
        public static void SetLayerName(int layer, string layerName) { names[layer] = layerName; }
    }
}
