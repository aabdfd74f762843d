// Stand-in for the Unity engine: 2D physics (axis-aligned colliders, triggers, rigidbody velocity, ray queries).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal Vector2 Center => transform.TransformPoint(offset);
        internal virtual bool Round => false;
        internal virtual Vector2 Half => Vector2.zero;

        public Bounds bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(offset);
                Vector2 h = Half;
                return new Bounds(c, new Vector3(h.x * 2, h.y * 2, 0));
            }
        }

        internal bool Contains(Vector2 p)
        {
            Vector2 d = p - Center, h = Half;
            return Round ? d.sqrMagnitude <= h.x * h.x : Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y;
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca = a.Center, cb = b.Center, ha = a.Half, hb = b.Half;
            if (a.Round && b.Round) return (ca - cb).sqrMagnitude < (ha.x + hb.x) * (ha.x + hb.x);
            if (a.Round || b.Round)
            {
                if (a.Round) { (ca, cb) = (cb, ca); (ha, hb) = (hb, ha); }
                Vector2 near = new Vector2(Mathf.Clamp(cb.x, ca.x - ha.x, ca.x + ha.x), Mathf.Clamp(cb.y, ca.y - ha.y, ca.y + ha.y));
                return (cb - near).sqrMagnitude < hb.x * hb.x;
            }
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }

        // distance along the ray to this collider, or -1
        internal float Cast(Vector2 o, Vector2 d)
        {
            Vector2 c = Center, h = Half;
            if (Contains(o)) return 0f;
            if (Round)
            {
                Vector2 m = o - c;
                float b = m.x * d.x + m.y * d.y, q = m.sqrMagnitude - h.x * h.x, disc = b * b - q;
                if (disc < 0) return -1f;
                float t = -b - (float)Math.Sqrt(disc);
                return t >= 0 ? t : -1f;
            }
            float tmin = 0f, tmax = float.MaxValue;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = (i == 0 ? c.x - h.x : c.y - h.y), hi = (i == 0 ? c.x + h.x : c.y + h.y);
                if (Math.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return -1f; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1f;
            }
            return tmin;
        }

        internal Vector2 Scaled(Vector2 size)
        {
            Vector3 s = transform.lossyScale;
            return new Vector2(Math.Abs(size.x * s.x) * 0.5f, Math.Abs(size.y * s.y) * 0.5f);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Half => Scaled(size);
    }

    /// <summary>
    /// The capsule is treated as its bounding box here, so its rounded ends count as solid corners,
    /// unlike Unity, which tests the capsule shape.
    /// </summary>
    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Half => Scaled(size);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Round => true;
        internal override Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Vector2(r, r);
            }
        }
    }

    /// <summary>
    /// Only the other collider is filled in; Unity's Collision2D also carries contact points,
    /// relative velocity and more, which this stub lacks.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        Vector2 force;
        float torque;

        /// <summary>
        /// Force and torque act as if mass and rotational inertia were 1, since this stub has no
        /// mass property, and no drag slows the body, unlike Unity's Rigidbody2D.
        /// </summary>
        public void AddForce(Vector2 f) => force += f;
        public void AddTorque(float t) => torque += t;

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + force) * dt;
                angularVelocity += torque * Mathf.Rad2Deg * dt;
            }
            force = Vector2.zero;
            torque = 0f;
            Transform t = transform;
            t.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0f) t.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * t.rotation;
        }
    }

    /// <summary>
    /// Only the collider is given; Unity's hit also reports point, normal, distance and fraction.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        public const int DefaultRaycastLayers = ~(1 << 2);
        static Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)> touching =
            new Dictionary<(int, int), (Collider2D, Collider2D, bool)>();

        internal static void Reset() { touching.Clear(); gravity = new Vector2(0f, -9.81f); }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (GameObject g in World.objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Collider2D col && col.enabledField && !col.destroyed) list.Add(col);
            return list;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject g in World.objects.ToArray())
                if (g.activeInHierarchy)
                {
                    Rigidbody2D rb = g.GetComponent<Rigidbody2D>();
                    if (rb != null) rb.Step(dt);
                }

            List<Collider2D> cols = Colliders();
            var bodies = cols.ConvertAll(c => c.attachedRigidbody);
            var boxes = cols.ConvertAll(c => (c.Center, c.Half));
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b, bool trigger)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (ca, ha) = boxes[i];
                    var (cb, hb) = boxes[j];
                    if (Math.Abs(ca.x - cb.x) >= ha.x + hb.x || Math.Abs(ca.y - cb.y) >= ha.y + hb.y) continue;
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (a.gameObject == b.gameObject || ra != null && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // A trigger pair is reported even when neither collider has a Rigidbody2D,
                    // unlike Unity, which needs a body on at least one side; colliding pairs only
                    // raise messages and are never pushed apart, unlike Unity, which resolves the
                    // contact.
                    if (!trigger && !(ra != null && !ra.isKinematic || rb != null && !rb.isKinematic)) continue;
                    if (Collider2D.Overlap(a, b)) now[(Math.Min(a.id, b.id), Math.Max(a.id, b.id))] = (a, b, trigger);
                }

            var events = new List<(string message, Collider2D a, Collider2D b)>();
            foreach (var kv in now)
            {
                string kind = touching.ContainsKey(kv.Key) ? "Stay" : "Enter";
                events.Add(((kv.Value.trigger ? "OnTrigger" : "OnCollision") + kind + "2D", kv.Value.a, kv.Value.b));
            }
            foreach (var kv in touching)
                if (!now.ContainsKey(kv.Key))
                    events.Add(((kv.Value.trigger ? "OnTrigger" : "OnCollision") + "Exit2D", kv.Value.a, kv.Value.b));
            touching = now;

            foreach (var (message, a, b) in events)
            {
                Send(a, b, message);
                Send(b, a, message);
            }
        }

        static void Send(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            object arg = message.StartsWith("OnTrigger") ? other : new Collision2D { collider = other };
            World.SendMessage(self.gameObject, message, arg, true);
            Rigidbody2D rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject && rb.gameObject.activeInHierarchy)
                World.SendMessage(rb.gameObject, message, arg, true);
        }

        static bool InMask(Collider2D c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        /// <summary>
        /// Only tests whether the ray's origin lies inside a collider in x and y and takes the
        /// nearest one ahead in z, ignoring the ray's direction, unlike Unity, which follows the
        /// ray through the colliders.
        /// </summary>
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Collider2D best = null;
            float bestZ = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                if (!InMask(c, layerMask) || !c.Contains(ray.origin)) continue;
                float z = c.transform.position.z - ray.origin.z;
                if (z < -1e-4f || z > distance || z >= bestZ) continue;
                best = c; bestZ = z;
            }
            return best == null ? default : new RaycastHit2D { collider = best };
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            Collider2D best = null;
            float bestT = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                float t = c.Cast(origin, d);
                if (t < 0 || t > distance || t >= bestT) continue;
                best = c; bestT = t;
            }
            return best == null ? default : new RaycastHit2D { collider = best };
        }
    }

    // 3D physics is not simulated: these hold their values
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
    }
}
