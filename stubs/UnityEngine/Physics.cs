// Stand-in for the Unity engine: 2D bodies that move by their velocity, and contacts where collider bounds
// start to overlap. There is no solver: nothing bounces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Rigidbody2D : Component {
        public float mass = 1, drag;
        public Vector2 velocity;
        public bool isKinematic, simulated = true;
        internal Vector2 force;
        public void AddForce(Vector2 f) => force += f;
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
        internal virtual (Vector2 min, Vector2 max) Local => (new Vector2(-0.5f, -0.5f), new Vector2(0.5f, 0.5f));
        internal Rigidbody2D body {
            get {
                for (Transform t = transform; t is not null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D b) return b;
                return null;
            }
        }
        internal (Vector2 min, Vector2 max) Bounds {
            get {
                Vector3 p = transform.position, s = transform.lossyScale;
                var (a, b) = Local;
                Vector2 lo = new Vector2(a.x * Math.Abs(s.x), a.y * Math.Abs(s.y)), hi = new Vector2(b.x * Math.Abs(s.x), b.y * Math.Abs(s.y));
                return (new Vector2(p.x, p.y) + lo, new Vector2(p.x, p.y) + hi);
            }
        }
    }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;
        internal override (Vector2, Vector2) Local => (new Vector2(-radius, -radius), new Vector2(radius, radius));
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
        internal override (Vector2, Vector2) Local => (size * -0.5f, size * 0.5f);
    }

    public class PolygonCollider2D : Collider2D {
        Vector2[] path = new Vector2[0];
        public void SetPath(int index, Vector2[] points) => path = (Vector2[])points.Clone();
        internal override (Vector2, Vector2) Local =>
            (new Vector2(path.Min(p => p.x), path.Min(p => p.y)), new Vector2(path.Max(p => p.x), path.Max(p => p.y)));
    }

    public class Collision2D {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        internal Collision2D(Collider2D other) { collider = other; }
    }

    public static class Physics2D {
        static readonly HashSet<(int, int)> apart = new HashSet<(int, int)>();
        internal static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) apart.Add(pair); else apart.Remove(pair);
        }

        // Moves the bodies by their velocity, then sends OnCollisionEnter2D or OnTriggerEnter2D for each new overlap.
        internal static void Step() {
            float dt = Time.deltaTime;
            if (dt <= 0) return;
            var live = Engine.Active().SelectMany(g => g.components).ToList();
            foreach (Rigidbody2D b in live.OfType<Rigidbody2D>().Where(b => b.simulated)) {
                // No gravity is added here, while Unity pulls each dynamic body by
                // Physics2D.gravity times its gravity scale.
                if (!b.isKinematic) b.velocity = (b.velocity + b.force * (dt / b.mass)) * (1 / (1 + b.drag * dt));
                b.transform.position += (Vector3)(b.velocity * dt);
                b.force = new Vector2(0, 0);
            }
            var colliders = live.OfType<Collider2D>().Where(c => c.enabled).Select(c => (c, body: c.body, box: c.Bounds))
                .Where(e => e.body is null || e.body.simulated).OrderBy(e => e.box.min.x).ToList();
            var now = new HashSet<(int, int)>();
            var enter = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count && colliders[j].box.min.x < colliders[i].box.max.x; j++) {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Any pair with at least one body is tested, kinematic or not, while Unity by
                    // default reports no collisions between a kinematic body and static or other
                    // kinematic colliders.
                    if (a.body is null && b.body is null || a.box.min.y >= b.box.max.y || b.box.min.y >= a.box.max.y) continue;
                    if (Within(a.c.transform, b.c.transform) || Within(b.c.transform, a.c.transform)) continue;
                    if (apart.Contains((Math.Min(a.c.gameObject.layer, b.c.gameObject.layer), Math.Max(a.c.gameObject.layer, b.c.gameObject.layer)))) continue;
                    var key = (Math.Min(a.c.id, b.c.id), Math.Max(a.c.id, b.c.id));
                    if (now.Add(key) && !touching.Contains(key)) enter.Add((a.c, b.c));
                }
            // Only enter messages are sent: pairs that stay together or part get no Stay or Exit
            // call, unlike Unity.
            touching = now;
            foreach (var (a, b) in enter) {
                bool trigger = a.isTrigger || b.isTrigger;
                Engine.Message(a.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)b : new Collision2D(b));
                Engine.Message(b.gameObject, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)a : new Collision2D(a));
            }
        }

        static bool Within(Transform t, Transform root) {
            for (; t is not null; t = t.parent) if (ReferenceEquals(t, root)) return true;
            return false;
        }
    }
}
