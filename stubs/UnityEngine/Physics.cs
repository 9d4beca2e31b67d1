// A stand-in for the Unity engine: plain physics with axis-aligned shapes, triggers, collisions,
// rays, rigidbodies, the character controller and mouse messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public Vector3 size { get { return extents * 2f; } }
        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
        /// <summary>
        /// Boxes that only touch on a face do not intersect here because the tests are strict,
        /// whereas Unity compares with &lt;= and &gt;= and counts touching bounds as intersecting.
        /// </summary>
        public bool Intersects(Bounds o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x < d.x && b.x > c.x && a.y < d.y && b.y > c.y && a.z < d.z && b.z > c.z;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Bounds WorldBounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Bounds bounds { get { return WorldBounds; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal bool Live { get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; } }
        internal virtual bool Overlaps(Collider o) { return WorldBounds.Intersects(o.WorldBounds); }
        internal virtual bool Contains(Vector3 p) { return WorldBounds.Contains(p); }
        // Distance along a normalized ray to where it enters the shape, or -1.
        internal virtual float RayEnter(Vector3 o, Vector3 d)
        {
            Vector3 lo = WorldBounds.min, hi = WorldBounds.max;
            float tmin = 0f, tmax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1f; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tmin = Mathf.Max(tmin, t1);
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return -1f;
            }
            return tmin;
        }
        protected Vector3 Scaled(Vector3 v) { return Vector3.Scale(transform.lossyScale, v); }
        protected Vector3 AbsScale { get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box stays axis-aligned and ignores the transform's rotation, while Unity's
        /// BoxCollider turns with its object.
        /// </summary>
        internal override Bounds WorldBounds { get { return new Bounds(transform.position + Scaled(center), Vector3.Scale(AbsScale, size)); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        Vector3 WorldCenter { get { return transform.position + Scaled(center); } }
        float WorldRadius { get { Vector3 s = AbsScale; return radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)); } }
        internal override Bounds WorldBounds { get { return new Bounds(WorldCenter, Vector3.one * WorldRadius * 2f); } }
        internal override bool Contains(Vector3 p) { return (p - WorldCenter).magnitude <= WorldRadius; }
        internal override bool Overlaps(Collider o)
        {
            SphereCollider s = o as SphereCollider;
            if (s != null) return (s.WorldCenter - WorldCenter).magnitude <= s.WorldRadius + WorldRadius;
            Bounds b = o.WorldBounds;
            Vector3 c = WorldCenter, closest = Vector3.Max(b.min, Vector3.Min(b.max, c));
            return (closest - c).magnitude <= WorldRadius;
        }
        internal override float RayEnter(Vector3 o, Vector3 d)
        {
            Vector3 m = o - WorldCenter;
            float b = Vector3.Dot(m, d), c = m.sqrMagnitude - WorldRadius * WorldRadius;
            if (c > 0f && b > 0f) return -1f;
            float disc = b * b - c;
            if (disc < 0f) return -1f;
            return Mathf.Max(0f, -b - Mathf.Sqrt(disc));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        internal override Bounds WorldBounds
        {
            get { return new Bounds(transform.position + Scaled(center), Vector3.Scale(AbsScale, new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f))); }
        }
    }

    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    // Moves and rests on the top of the solid collider below it, or on the ground plane y = 0.
    public class CharacterController : CapsuleCollider
    {
        public float stepOffset = 0.3f;
        public bool isGrounded { get; private set; }
        public CharacterController() { center = new Vector3(0f, 0f, 0f); height = 2f; radius = 0.5f; }

        /// <summary>
        /// Unlike Unity's controller, this never blocks motion against walls or ceilings: it
        /// applies the whole motion and then only lifts the feet onto the highest surface below, so
        /// Sides and Above never come back.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            float feetBefore = WorldBounds.min.y;
            transform.position = start + motion;
            Bounds b = WorldBounds;
            float ground = 0f;
            foreach (Collider c in Physics.AllColliders())
            {
                if (c == this || c.isTrigger || c.transform.IsChildOf(transform) || Physics.Ignored(this, c)) continue;
                Bounds o = c.WorldBounds;
                bool below = b.min.x < o.max.x && b.max.x > o.min.x && b.min.z < o.max.z && b.max.z > o.min.z;
                if (below && o.max.y <= feetBefore + stepOffset && o.max.y > ground) ground = o.max.y;
            }
            isGrounded = b.min.y <= ground + 1e-4f;
            if (isGrounded) transform.position += new Vector3(0f, ground - b.min.y, 0f);
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual bool Contains(Vector3 p) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override bool Contains(Vector3 p)
        {
            Vector3 s = transform.lossyScale, c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0f);
            return Mathf.Abs(p.x - c.x) <= Mathf.Abs(size.x * s.x) / 2f && Mathf.Abs(p.y - c.y) <= Mathf.Abs(size.y * s.y) / 2f;
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
            else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
            else velocity += force / mass * Time.fixedDeltaTime;
        }
        /// <summary>
        /// The position changes at once, while Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public static class Physics
    {
        public const int AllLayers = ~0;
        static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
        static readonly HashSet<Tuple<Collider, Collider>> triggerPairs = new HashSet<Tuple<Collider, Collider>>();
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static Object hovered, pressed;

        internal static void Reset() { ignored.Clear(); triggerPairs.Clear(); touching.Clear(); hovered = pressed = null; }
        internal static List<Collider> AllColliders()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject g in Scene.Live())
                foreach (Component c in g.components)
                    if (c is Collider && ((Collider)c).Live) all.Add((Collider)c);
            return all;
        }
        internal static bool Ignored(Collider a, Collider b)
        {
            return ignored.Contains(Tuple.Create(a, b)) || ignored.Contains(Tuple.Create(b, a));
        }
        public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }
        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (ignore) ignored.Add(Tuple.Create(a, b)); else { ignored.Remove(Tuple.Create(a, b)); ignored.Remove(Tuple.Create(b, a)); }
        }

        // One fixed step: bodies move by their velocity, then trigger and collision messages go out.
        internal static void Step(float dt)
        {
            foreach (GameObject g in Scene.Live())
            {
                Rigidbody rb = g.GetComponent<Rigidbody>();
                // Velocity is the only motion here, with no gravity, drag or collision response,
                // unlike Unity, where a body using gravity falls and solid colliders push apart.
                if (rb != null && !rb.isKinematic && g.activeInHierarchy) g.transform.position += rb.velocity * dt;
            }
            List<Collider> all = AllColliders();
            HashSet<Tuple<Collider, Collider>> nowTrigger = new HashSet<Tuple<Collider, Collider>>();
            List<Action> messages = new List<Action>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || Ignored(a, b) || !a.Overlaps(b)) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    // Trigger messages go out for an overlapping pair even when neither side has a
                    // Rigidbody, whereas Unity needs a Rigidbody on at least one of them.
                    if (a.isTrigger || b.isTrigger)
                    {
                        nowTrigger.Add(pair);
                        string m = triggerPairs.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                        messages.Add(() => { if (a && b) { Scene.Send(a.gameObject, m, b); Scene.Send(b.gameObject, m, a); } });
                    }
                    else if ((a.attachedRigidbody != null || b.attachedRigidbody != null) && !touching.Contains(pair))
                    {
                        touching.Add(pair);
                        messages.Add(() =>
                        {
                            if (!a || !b) return;
                            Scene.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                            Scene.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                        });
                    }
                }
            foreach (Tuple<Collider, Collider> pair in triggerPairs)
                if (!nowTrigger.Contains(pair))
                {
                    Collider a = pair.Item1, b = pair.Item2;
                    messages.Add(() => { if (a) Scene.Send(a.gameObject, "OnTriggerExit", b); if (b) Scene.Send(b.gameObject, "OnTriggerExit", a); });
                }
            touching.RemoveWhere(p => !p.Item1.Live || !p.Item2.Live || !p.Item1.Overlaps(p.Item2));
            triggerPairs.Clear();
            triggerPairs.UnionWith(nowTrigger);
            foreach (Action m in messages) m();
        }

        /// <summary>
        /// Without a mask this tests every layer, while Unity's overload uses
        /// Physics.DefaultRaycastLayers and skips the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(origin, direction, out hit, maxDistance, AllLayers); }
        // The nearest hit of a live collider whose layer is in the mask, skipping one that holds the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0f) return false;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in AllColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Contains(origin)) continue;
                float t = c.RayEnter(origin, d);
                if (t < 0f || t > best) continue;
                best = t;
                found = true;
                hit.collider = c;
                hit.distance = t;
                hit.point = origin + d * t;
                // The normal is the reversed ray direction, not the surface normal that Unity
                // reports.
                hit.normal = -d;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            // Each collider is tested by its axis-aligned bounding box, so spheres and capsules
            // act as boxes here, unlike Unity, which tests their real shapes.
            return AllColliders().Where(c => Overlap(c, position, radius)).ToArray();
        }
        static bool Overlap(Collider c, Vector3 p, float r)
        {
            Bounds b = c.WorldBounds;
            return (Vector3.Max(b.min, Vector3.Min(b.max, p)) - p).magnitude <= r;
        }

        // The collider under the mouse, reading its position as a world point on the x-y plane.
        static Object UnderMouse()
        {
            Vector3 p = Input.mousePosition;
            foreach (GameObject g in Scene.Live())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    Collider c3 = c as Collider;
                    Collider2D c2 = c as Collider2D;
                    if (c3 != null && c3.Live)
                    {
                        Bounds b = c3.WorldBounds;
                        if (p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y) return c;
                    }
                    if (c2 != null && c2.enabled && c2.Contains(p)) return c;
                }
            }
            return null;
        }

        internal static void MouseMessages()
        {
            Object under = UnderMouse();
            GameObject now = under ? ((Component)under).gameObject : null;
            GameObject was = hovered ? ((Component)hovered).gameObject : null;
            if (was != null && was != now) Scene.Send(was, "OnMouseExit");
            if (now != null && was != now) Scene.Send(now, "OnMouseEnter");
            hovered = under;
            if (now != null) Scene.Send(now, "OnMouseOver");
            if (Input.GetMouseButtonDown(0) && now != null) { pressed = under; Scene.Send(now, "OnMouseDown"); }
            if (Input.GetMouseButtonUp(0) && pressed)
            {
                GameObject p = ((Component)pressed).gameObject;
                Scene.Send(p, "OnMouseUp");
                if (p == now) Scene.Send(p, "OnMouseUpAsButton");
                pressed = null;
            }
        }
    }
}
