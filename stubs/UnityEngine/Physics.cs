// Stand-in for the Unity engine's 2D physics with axis-aligned boxes: gravity, forces, solid contacts
// with their normals and points, triggers, raycasts; and the orthographic camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;

        public void AddForce(Vector2 force) => velocity += force / mass * 0.02f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;

        /// <summary>The box: size scaled by the lossy scale, centred on the object's point for offset.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The box follows the object's rotation only in where its centre lies; unlike
                // Unity's box collider, it never turns.
                return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(Size.x * s.x), Math.Abs(Size.y * s.y), 0));
            }
        }

        /// <summary>The Rigidbody2D on this object or its nearest ancestor.</summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal, point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
        public Transform transform;
        public ContactPoint2D[] contacts;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        static Dictionary<(Collider2D, Collider2D), ContactPoint2D> touching = new Dictionary<(Collider2D, Collider2D), ContactPoint2D>();
        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() { touching.Clear(); overlapping.Clear(); }

        static List<Collider2D> Colliders() => Engine.Active
            .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Overlap(Bounds a, Bounds b, out float ox, out float oy)
        {
            ox = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            oy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
            return ox > 0 && oy > 0;
        }

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            var body = colliders.ToDictionary(c => c, c => c.Body);
            var bodies = Engine.Active.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList();
            foreach (var b in bodies)
            {
                if (b.bodyType == RigidbodyType2D.Dynamic) b.velocity += new Vector2(0, -9.81f) * b.gravityScale * dt;
                if (b.bodyType != RigidbodyType2D.Static) b.transform.position += (Vector3)(b.velocity * dt);
            }

            // A Dynamic body's solid colliders are pushed out of solid colliders that belong to no body.
            var contacts = new Dictionary<(Collider2D, Collider2D), ContactPoint2D>();
            // Only Dynamic bodies against colliders without a body are resolved here; Unity also
            // collides Dynamic bodies with one another and with Kinematic bodies.
            var walls = colliders.Where(c => !c.isTrigger && body[c] == null).ToList();
            foreach (var c in colliders.Where(c => !c.isTrigger && body[c]?.bodyType == RigidbodyType2D.Dynamic))
                foreach (var wall in walls)
                {
                    Bounds a = c.bounds, w = wall.bounds;
                    if (!Overlap(a, w, out float ox, out float oy)) continue;
                    var rb = body[c];
                    var contact = new ContactPoint2D();
                    if (ox < oy)
                    {
                        float side = a.center.x >= w.center.x ? 1 : -1;
                        rb.transform.position += new Vector3(side * ox, 0);
                        if (rb.velocity.x * side < 0) rb.velocity.x = 0;
                        contact.normal = new Vector2(side, 0);
                        contact.point = new Vector2(side > 0 ? w.max.x : w.min.x, Math.Max(a.min.y, w.min.y));
                    }
                    else
                    {
                        float side = a.center.y >= w.center.y ? 1 : -1;
                        rb.transform.position += new Vector3(0, side * oy);
                        if (rb.velocity.y * side < 0) rb.velocity.y = 0;
                        contact.normal = new Vector2(0, side);
                        contact.point = new Vector2(Math.Max(a.min.x, w.min.x), side > 0 ? w.max.y : w.min.y);
                    }
                    contacts[(c, wall)] = contact;
                }
            var before = touching;
            touching = contacts;
            foreach (var pair in contacts)
                Collide(before.ContainsKey(pair.Key) ? "OnCollisionStay2D" : "OnCollisionEnter2D", pair.Key.Item1, pair.Key.Item2, body, pair.Value);
            foreach (var pair in before.Keys.Where(k => !contacts.ContainsKey(k)))
                Collide("OnCollisionExit2D", pair.Item1, pair.Item2, body, null);

            // Triggers: overlapping colliders of different bodies (or one body and none), one at least a trigger.
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders.Where(c => body[c] != null))
                foreach (var b in colliders)
                    if (a != b && body[a] != body[b] && (a.isTrigger || b.isTrigger) && (body[b] == null || a.id < b.id)
                        && Overlap(a.bounds, b.bounds, out _, out _))
                        now.Add((a, b));
            var was = overlapping;
            overlapping = now;
            foreach (var pair in now) Trigger(was.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair);
            foreach (var pair in was.Where(p => !now.Contains(p))) Trigger("OnTriggerExit2D", pair);
        }

        static void Tell(GameObject go, Rigidbody2D b, string message, object arg)
        {
            if (go != null) go.SendMessage(message, arg);
            if (b != null && b.gameObject != go) b.gameObject.SendMessage(message, arg);
        }

        static void Collide(string message, Collider2D c, Collider2D wall, Dictionary<Collider2D, Rigidbody2D> body, ContactPoint2D? contact)
        {
            if (c == null || wall == null) return;
            var rb = body.TryGetValue(c, out var found) ? found : c.Body;
            var mine = contact.HasValue ? new[] { contact.Value } : new ContactPoint2D[0];
            var theirs = contact.HasValue ? new[] { new ContactPoint2D { normal = -contact.Value.normal, point = contact.Value.point } } : new ContactPoint2D[0];
            Tell(c.gameObject, rb, message, new Collision2D { collider = wall, gameObject = wall.gameObject, transform = wall.transform, contacts = mine });
            var other = rb != null ? rb.gameObject : c.gameObject;
            Tell(wall.gameObject, null, message, new Collision2D { collider = c, gameObject = other, transform = other.transform, contacts = theirs });
        }

        static void Trigger(string message, (Collider2D a, Collider2D b) pair)
        {
            if (pair.a == null || pair.b == null) return;
            Tell(pair.a.gameObject, pair.a.Body, message, pair.b);
            Tell(pair.b.gameObject, pair.b.Body, message, pair.a);
        }

        /// <summary>The nearest collider, triggers included, that the ray enters; colliders holding the origin are skipped.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var d = direction.normalized;
            var hit = new RaycastHit2D();
            float best = distance;
            foreach (var c in Colliders())
            {
                Bounds b = c.bounds;
                Vector3 min = b.min, max = b.max;
                // Skipping colliders that hold the origin differs from Unity's default, where
                // queriesStartInColliders is on and such a collider is hit at the origin.
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y) continue;
                if (!Slab(origin.x, d.x, min.x, max.x, out float in1, out float out1) || !Slab(origin.y, d.y, min.y, max.y, out float in2, out float out2)) continue;
                float enter = Math.Max(in1, in2), exit = Math.Min(out1, out2);
                if (enter <= exit && enter >= 0 && enter <= best) { best = enter; hit.collider = c; }
            }
            if (hit.collider != null) hit.point = origin + d * best;
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, out float enter, out float exit)
        {
            enter = float.NegativeInfinity; exit = float.PositiveInfinity;
            if (Math.Abs(d) < 1e-9f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Math.Min(t1, t2); exit = Math.Max(t1, t2);
            return true;
        }
    }

    /// <summary>
    /// Camera.main here picks a Camera component even if it is disabled, while Unity returns only
    /// an enabled camera tagged MainCamera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 16f / 9f;
        internal float nearClipPlane = 0.3f, farClipPlane = 1000f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Active.Where(o => o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}
