// Stand-in for the UnityEngine engine API (not the real engine): colliders (box, sphere, capsule) as shapes in world space,
// with closest-point, overlap, penetration and cast tests; PhysicMaterial is plain.
namespace UnityEngine
{
    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>The point of the collider nearest to position; position itself when it is inside.</summary>
        public Vector3 ClosestPoint(Vector3 position) { return GetShape().ClosestPoint(position); }

        internal virtual Shape GetShape() { return new Shape(transform.position, transform.rotation, 0, 0, 0, 0); }

        internal Vector3 Scale()
        {
            return new Vector3(transform.TransformVector(Vector3.right).magnitude, transform.TransformVector(Vector3.up).magnitude, transform.TransformVector(Vector3.forward).magnitude);
        }

        /// <summary>Whether two shapes overlap: their bounding boxes first, then the nearest points.</summary>
        internal static bool Overlap(Shape a, Shape b)
        {
            Vector3 ea = a.Extents(), eb = b.Extents(), d = a.c - b.c, pa, pb, n;
            if (Mathf.Abs(d.x) > ea.x + eb.x || Mathf.Abs(d.y) > ea.y + eb.y || Mathf.Abs(d.z) > ea.z + eb.z) return false;
            return Nearest(a, b, out pa, out pb, out n) <= 1e-4f;
        }

        /// <summary>Gap between two shapes (0 or less when they overlap), by alternating closest points of the two convex shapes;
        /// pa and pb are surface points, n the unit direction from a to b.</summary>
        internal static float Nearest(Shape a, Shape b, out Vector3 pa, out Vector3 pb, out Vector3 n)
        {
            Vector3 p = a.c, q = b.Core(p);
            for (int i = 0; i < 32; i++)
            {
                Vector3 p2 = a.Core(q);
                bool done = (p2 - p).sqrMagnitude < 1e-12f;
                p = p2;
                q = b.Core(p);
                if (done) break;
            }
            n = q - p;
            float dist = n.magnitude;
            // Inner shapes crossing: the direction between the centres stands in.
            n = dist > 1e-6f ? n / dist : (b.c - a.c).sqrMagnitude > 1e-12f ? (b.c - a.c).normalized : Vector3.up;
            pa = p + n * a.rad;
            pb = q - n * b.rad;
            return dist - a.rad - b.rad;
        }

        /// <summary>How far a must move, and which way (unit n), to come out of b the shortest way; 0 or less when they do
        /// not overlap. Apart inner shapes give it by their nearest points; crossing ones by the boxes' face axes.</summary>
        internal static float Penetration(Shape a, Shape b, out Vector3 n)
        {
            Vector3 pa, pb;
            n = Vector3.zero;
            if (!Overlap(a, b)) return 0;
            float gap = Nearest(a, b, out pa, out pb, out n);
            n = -n;
            if (gap + a.rad + b.rad > 1e-6f) return -gap;
            float depth = float.PositiveInfinity;
            foreach (Quaternion r in new[] { a.r, b.r })
                foreach (Vector3 axis in new[] { Vector3.right, Vector3.up, Vector3.forward })
                {
                    Vector3 l = r * axis;
                    float s = Vector3.Dot(a.c - b.c, l), o = a.Reach(l) + b.Reach(l) - Mathf.Abs(s);
                    if (o < depth) { depth = o; n = s < 0 ? -l : l; }
                }
            return depth;
        }

        /// <summary>A box (centre c, rotation r, half extents e; zero extents make a point or a segment) grown by radius rad.</summary>
        internal struct Shape
        {
            public Vector3 c;
            public Quaternion r;
            public float[] e;
            public float rad;

            public Shape(Vector3 c, Quaternion r, float ex, float ey, float ez, float rad) { this.c = c; this.r = r; e = new[] { ex, ey, ez }; this.rad = rad; }

            float[] Local(Vector3 p) { Vector3 l = Quaternion.Inverse(r) * (p - c); return new[] { l.x, l.y, l.z }; }
            float[] Clamp(float[] l) { return new[] { Mathf.Clamp(l[0], -e[0], e[0]), Mathf.Clamp(l[1], -e[1], e[1]), Mathf.Clamp(l[2], -e[2], e[2]) }; }
            Vector3 World(float[] l) { return c + r * new Vector3(l[0], l[1], l[2]); }

            /// <summary>Nearest point of the inner box (without the radius).</summary>
            public Vector3 Core(Vector3 p) { return World(Clamp(Local(p))); }

            public Vector3 ClosestPoint(Vector3 p)
            {
                Vector3 q = Core(p), d = p - q;
                return d.magnitude <= rad ? p : q + d.normalized * rad;
            }

            public Vector3 Extents()
            {
                Vector3 x = r * new Vector3(e[0], 0, 0), y = r * new Vector3(0, e[1], 0), z = r * new Vector3(0, 0, e[2]);
                return new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x) + rad, Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y) + rad, Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z) + rad);
            }

            /// <summary>How far the shape reaches from its centre along the unit direction l.</summary>
            public float Reach(Vector3 l)
            {
                return Mathf.Abs(Vector3.Dot(r * new Vector3(e[0], 0, 0), l)) + Mathf.Abs(Vector3.Dot(r * new Vector3(0, e[1], 0), l)) + Mathf.Abs(Vector3.Dot(r * new Vector3(0, 0, e[2]), l)) + rad;
            }

            /// <summary>Sweeps a sphere of the given radius (0: a ray) from origin along the unit direction dir.</summary>
            public bool Cast(Vector3 origin, Vector3 dir, float radius, out RaycastHit hit)
            {
                hit = default(RaycastHit);
                float R = rad + radius, t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
                float[] o = Local(origin), d = Local(origin + dir), n = new float[3];
                int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    d[i] -= o[i];
                    float E = e[i] + R;
                    if (Mathf.Abs(d[i]) < 1e-9f) { if (Mathf.Abs(o[i]) > E) return false; continue; }
                    float ta = (-E - o[i]) / d[i], tb = (E - o[i]) / d[i];
                    if (ta > tb) { float s = ta; ta = tb; tb = s; }
                    if (ta > t0) { t0 = ta; axis = i; }
                    t1 = Mathf.Min(t1, tb);
                }
                if (t0 > t1 || t1 < 0) return false;
                n[axis] = d[axis] > 0 ? -1 : 1;
                Vector3 faceNormal = r * new Vector3(n[0], n[1], n[2]);
                if (R <= 0)
                {
                    if (t0 < 0) return false;
                    hit.point = origin + dir * t0; hit.normal = faceNormal; hit.distance = t0;
                    return true;
                }
                // Sphere tracing inside the grown bounding box: exact on faces, converging on edges and corners.
                float t = Mathf.Max(t0, 0);
                for (int k = 0; k < 32 && t <= t1; k++)
                {
                    float[] p = Local(origin + dir * t);
                    Vector3 off = World(p) - World(Clamp(p));
                    float dist = off.magnitude - R;
                    if (dist < 1e-4f)
                    {
                        if (k == 0 && t0 < 0) return false;
                        Vector3 nn = off.sqrMagnitude > 1e-12f ? off.normalized : faceNormal;
                        hit.normal = nn; hit.point = World(Clamp(p)) + nn * rad; hit.distance = t;
                        return true;
                    }
                    t += dist;
                }
                return false;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Shape GetShape()
        {
            Vector3 s = Scale();
            return new Shape(transform.TransformPoint(center), transform.rotation, size.x * s.x * 0.5f, size.y * s.y * 0.5f, size.z * s.z * 0.5f, 0);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Shape GetShape()
        {
            Vector3 s = Scale();
            return new Shape(transform.TransformPoint(center), transform.rotation, 0, 0, 0, radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>The axis of the height: 0 x, 1 y, 2 z.</summary>
        public int direction { get; set; } = 1;

        internal override Shape GetShape()
        {
            Vector3 v = Scale();
            float[] s = { v.x, v.y, v.z }, e = new float[3];
            float r = radius * Mathf.Max(s[(direction + 1) % 3], s[(direction + 2) % 3]);
            e[direction] = Mathf.Max(0, height * 0.5f * s[direction] - r);
            return new Shape(transform.TransformPoint(center), transform.rotation, e[0], e[1], e[2], r);
        }
    }
}
