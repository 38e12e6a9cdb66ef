// Stand-in for UnityEngine.Physics (Unity physics): raycasts against the colliders' world boxes, and the fixed step that moves rigidbodies, keeps them out of other colliders and sends the trigger/collision messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public partial class Collision
    {
        public Vector3 relativeVelocity;
        public Collider collider;
    }

    public static partial class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        const float Skin = 0.01f;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, maxDistance, layerMask, true, null, out hitInfo);
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject go in GameObject.live.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is T t) yield return t;
        }
        internal static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
        static Vector3 Unit(int i, float s) { return new Vector3(i == 0 ? s : 0, i == 1 ? s : 0, i == 2 ? s : 0); }

        // Slab test of a ray against a box; inside is true when the ray starts in the box.
        internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 n, out bool inside)
        {
            float t0 = 0f, t1 = float.MaxValue;
            t = 0f; n = Vector3.zero; inside = false;
            for (int i = 0; i < 3; i++)
            {
                float oi = Axis(o, i), di = Axis(d, i), lo = Axis(min, i), hi = Axis(max, i);
                if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return false; continue; }
                float a = (lo - oi) / di, b = (hi - oi) / di, s = -1f;
                if (a > b) { float x = a; a = b; b = x; s = 1f; }
                if (a > t0) { t0 = a; n = Unit(i, s); }
                t1 = Math.Min(t1, b);
                if (t0 > t1) return false;
            }
            t = t0; inside = n == Vector3.zero;
            return true;
        }

        // Nearest enabled collider (wheels aside) on the mask; a ray starting inside a collider does not see it.
        internal static bool Cast(Vector3 o, Vector3 d, float maxDistance, int mask, bool hitTriggers, Rigidbody ignore, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            hit.distance = float.MaxValue;
            d = d.normalized;
            foreach (Shape s in Shapes())
            {
                Collider c = s.c;
                if (!c || !c.enabled || (c.isTrigger && !hitTriggers) || (mask & (1 << c.gameObject.layer)) == 0 || (ignore != null && s.rb == ignore)) continue;
                if (RayBox(o, d, s.min, s.max, out float t, out Vector3 n, out bool inside) && !inside && t <= maxDistance && t < hit.distance)
                    hit = new RaycastHit { point = o + d * t, normal = n, distance = t, collider = c };
            }
            return hit.collider != null;
        }

        class Shape
        {
            public Collider c; public Rigidbody rb; public Vector3 min, max;
            public bool Awake { get { return rb != null && !rb.sleeping; } }
            public bool Dynamic { get { return rb != null && !rb.isKinematic; } }
        }

        // The colliders' world boxes, taken once a frame and again after each physics step (moves made since then are seen on the next one).
        static List<Shape> shapes;
        static (int, float) shapesAt;
        static List<Shape> Shapes()
        {
            if (shapes != null && shapesAt == (Time.frameCount, Time.fixedTime)) return shapes;
            shapesAt = (Time.frameCount, Time.fixedTime);
            shapes = Live<Collider>().Where(c => c.enabled && !(c is WheelCollider)).Select(c => new Shape { c = c, rb = c.attachedRigidbody }).ToList();
            foreach (Shape s in shapes) s.c.Aabb(out s.min, out s.max);
            return shapes;
        }
        static HashSet<(Collider, Collider, bool)> contacts = new HashSet<(Collider, Collider, bool)>();
        static Dictionary<Rigidbody, Vector3> stepVelocity = new Dictionary<Rigidbody, Vector3>();

#pragma warning disable CA2255
        [ModuleInitializer]
        internal static void Hook() { EngineLoop.FixedStepped += Step; EngineLoop.FixedStepped += Physics2D.Step; }

        static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var wheels = Live<WheelCollider>().Where(w => w.enabled).Select(w => (w, rb: w.attachedRigidbody)).ToList();
            foreach (Rigidbody rb in Live<Rigidbody>().ToList()) rb.Integrate(dt, wheels.Where(p => p.rb == rb).Select(p => p.w).ToArray());
            stepVelocity = Live<Rigidbody>().ToDictionary(rb => rb, rb => rb.velocity);
            shapes = null;
            List<Shape> all = Shapes();
            var now = new HashSet<(Collider, Collider, bool)>();
            for (int i = 0; i < all.Count; i++)
            {
                Shape a = all[i];
                if (a.rb == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    Shape b = all[j];
                    if (j == i || b.rb == a.rb || (b.rb != null && j < i)) continue;
                    bool trigger = a.c.isTrigger || b.c.isTrigger;
                    if (!trigger && !a.Dynamic && !b.Dynamic) continue;
                    var key = (a.c, b.c, trigger);
                    if (!a.Awake && !b.Awake) { if (contacts.Contains(key)) now.Add(key); continue; }
                    if (!Overlap(a, b, Skin)) continue;
                    now.Add(key);
                    if (!trigger) Separate(a, b);
                }
            }
            var old = contacts;
            contacts = now;
            var alive = new HashSet<Collider>(all.Select(s => s.c));
            foreach (var k in now) if (!old.Contains(k)) Notify(k, "Enter");
            foreach (var k in old) if (!now.Contains(k) && alive.Contains(k.Item1) && alive.Contains(k.Item2)) Notify(k, "Exit");
            shapes = null;
        }

        static bool Overlap(Shape a, Shape b, float skin)
        {
            for (int i = 0; i < 3; i++)
                if (Axis(a.min, i) > Axis(b.max, i) + skin || Axis(b.min, i) > Axis(a.max, i) + skin) return false;
            return true;
        }

        // Pushes the moving body out along the axis of least penetration (up onto a still ledge as low as a kerb, as wheels climb it) and stops its motion into the other;
        // two moving bodies share the push by mass and go on together along that axis (the light one is carried off, the heavy one hardly slowed).
        const float Kerb = 0.25f;
        static void Separate(Shape a, Shape b)
        {
            int k = -1; float depth = float.MaxValue, sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                float up = Axis(b.max, i) - Axis(a.min, i), down = Axis(a.max, i) - Axis(b.min, i);
                if (Math.Min(up, down) < depth) { depth = Math.Min(up, down); k = i; sign = up < down ? 1f : -1f; }
            }
            float rise = b.max.y - a.min.y;
            if (a.Dynamic && !b.Dynamic && rise > 0f && rise <= Kerb) { k = 1; sign = 1f; depth = rise; }
            if (depth <= 0f) return;
            Vector3 n = Unit(k, sign);
            if (a.Dynamic && b.Dynamic)
            {
                float share = b.rb.mass / (a.rb.mass + b.rb.mass), va = Vector3.Dot(a.rb.velocity, n), vb = Vector3.Dot(b.rb.velocity, n);
                a.rb.transform.position += n * depth * share;
                b.rb.transform.position -= n * depth * (1f - share);
                if (va >= vb) return;
                float common = va * (1f - share) + vb * share;
                a.rb.velocity += n * (common - va);
                b.rb.velocity += n * (common - vb);
                return;
            }
            if (a.Dynamic) Push(a.rb, n, depth);
            if (b.Dynamic) Push(b.rb, -n, depth);
        }
        static void Push(Rigidbody rb, Vector3 n, float depth)
        {
            rb.transform.position += n * depth;
            float into = Vector3.Dot(rb.velocity, n);
            if (into < 0f) rb.velocity -= n * into;
        }

        static void Notify((Collider a, Collider b, bool trigger) k, string phase)
        {
            if (k.trigger) { Send(k.a, "OnTrigger" + phase, k.b); Send(k.b, "OnTrigger" + phase, k.a); return; }
            Rigidbody ra = k.a.attachedRigidbody, rb = k.b.attachedRigidbody;
            Vector3 va = ra != null && stepVelocity.TryGetValue(ra, out Vector3 x) ? x : Vector3.zero, vb = rb != null && stepVelocity.TryGetValue(rb, out Vector3 y) ? y : Vector3.zero;
            if (phase == "Enter") { if (ra != null) ra.sleeping = false; if (rb != null) rb.sleeping = false; }
            Send(k.a, "OnCollision" + phase, new Collision { collider = k.b, relativeVelocity = vb - va });
            Send(k.b, "OnCollision" + phase, new Collision { collider = k.a, relativeVelocity = va - vb });
        }

        // The message goes to the collider's object and to its rigidbody's object; a collider switched off meanwhile gets none.
        internal static void Send(Component self, string message, object arg)
        {
            if (!self || !self.gameObject.activeInHierarchy || self is Collider off && !off.enabled) return;
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = self is Collider c ? c.attachedRigidbody : null;
            if (rb != null && rb.gameObject != self.gameObject) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
