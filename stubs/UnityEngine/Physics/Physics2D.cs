// Stand-in for UnityEngine's 2D physics (Unity physics 2D): Collider2D, BoxCollider2D, Physics2D queries on their world boxes, OnTriggerEnter2D/Exit2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Half { get { return Vector2.zero; } }
        internal void Aabb(out Vector3 min, out Vector3 max)
        {
            Transform t = transform;
            Vector3 c = t.TransformPoint(offset), x = t.TransformVector(new Vector3(Half.x, 0, 0)), y = t.TransformVector(new Vector3(0, Half.y, 0));
            var e = new Vector3(Math.Abs(x.x) + Math.Abs(y.x), Math.Abs(x.y) + Math.Abs(y.y), 0f);
            min = c - e; max = c + e;
            min.z = float.MinValue; max.z = float.MaxValue;
        }
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        internal override Vector2 Half { get { return size * 0.5f; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static partial class Physics2D
    {
        static IEnumerable<Collider2D> Enabled() { return Physics.Live<Collider2D>().Where(c => c.isActiveAndEnabled); }

        // Nearest collider along the ray; one the ray starts in is hit at distance 0, as Unity's default queriesStartInColliders does.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D { distance = float.MaxValue };
            Vector3 d = ((Vector3)direction).normalized;
            foreach (Collider2D c in Enabled())
            {
                if (c.gameObject.layer == 2) continue;
                c.Aabb(out Vector3 min, out Vector3 max);
                if (Physics.RayBox(origin, d, min, max, out float t, out Vector3 n, out bool inside) && t < hit.distance)
                    hit = new RaycastHit2D { collider = c, point = (Vector3)origin + d * t, distance = t };
            }
            if (hit.collider == null) hit.distance = 0f;
            return hit;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Enabled().Where(c =>
            {
                c.Aabb(out Vector3 min, out Vector3 max);
                float dx = Math.Max(Math.Max(min.x - point.x, point.x - max.x), 0f), dy = Math.Max(Math.Max(min.y - point.y, point.y - max.y), 0f);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Pairs with a trigger whose boxes overlap get OnTriggerEnter2D when they start and OnTriggerExit2D when they part.
        internal static void Step()
        {
            var all = Enabled().ToList();
            var boxes = all.Select(c => { c.Aabb(out Vector3 min, out Vector3 max); return (min, max); }).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject
                        && boxes[i].min.x <= boxes[j].max.x && boxes[j].min.x <= boxes[i].max.x && boxes[i].min.y <= boxes[j].max.y && boxes[j].min.y <= boxes[i].max.y)
                        now.Add((all[i], all[j]));
            var old = touching;
            touching = now;
            foreach (var p in now) if (!old.Contains(p)) { Physics.Send(p.Item1, "OnTriggerEnter2D", p.Item2); Physics.Send(p.Item2, "OnTriggerEnter2D", p.Item1); }
            foreach (var p in old) if (!now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2)) { Physics.Send(p.Item1, "OnTriggerExit2D", p.Item2); Physics.Send(p.Item2, "OnTriggerExit2D", p.Item1); }
        }
    }
}
