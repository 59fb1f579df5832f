// Stand-in for the Unity engine (not Unity itself): a plain physics in x and y with box colliders,
// gravity on rigidbodies, resting on what lies below, and trigger events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal Rigidbody body => gameObject.GetComponentInParent<Rigidbody>();

        // The box in x and y, scaled by its object's localScale.
        internal (float x0, float y0, float x1, float y1) Box(Vector3 at)
        {
            // Rotation does not turn the box here, unlike Unity's colliders.
            var s = transform.localScale;
            float cx = at.x + center.x * s.x, cy = at.y + center.y * s.y;
            float hx = Mathf.Abs(size.x * s.x) / 2, hy = Mathf.Abs(size.y * s.y) / 2;
            return (cx - hx, cy - hy, cx + hx, cy + hy);
        }
    }

    public class BoxCollider : Collider { }

    /// <summary>
    /// Treated as a box of the given size, unlike Unity's CapsuleCollider, which is shaped by
    /// radius, height and direction.
    /// </summary>
    public class CapsuleCollider : Collider { }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static bool Live(Collider c) => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy;

        internal static void Simulate(float dt)
        {
            var colliders = Engine.Objects.ToList().SelectMany(o => o.components.OfType<Collider>()).Where(Live).ToList();
            var solid = colliders.Where(c => !c.isTrigger).ToList();
            var bodies = colliders.ToDictionary(c => c, c => c.body);
            var moved = new Dictionary<Collider, Vector3>();

            foreach (var rb in Engine.Objects.ToList().SelectMany(o => o.components.OfType<Rigidbody>()).Where(r => !r.destroyed && r.gameObject.activeInHierarchy))
            {
                var t = rb.transform;
                var from = t.position;
                if (rb.useGravity) rb.velocity += gravity * dt;
                var to = from + rb.velocity * dt;
                var own = rb.GetComponent<Collider>();
                // Only downward motion is stopped, on the tops of boxes, so sideways and upward
                // moves pass through solid colliders, which Unity would block.
                if (own != null && Live(own) && !own.isTrigger && rb.velocity.y <= 0)
                {
                    // Rests on top of the highest solid box below it that it would pass into.
                    var a = own.Box(from); var b = own.Box(to);
                    float? top = null;
                    foreach (var c in solid)
                    {
                        if (bodies[c] == rb) continue;
                        var box = c.Box(c.transform.position);
                        if (box.x1 <= a.x0 || box.x0 >= a.x1) continue;
                        if (box.y1 <= a.y0 + 0.01f && box.y1 >= b.y0 && (top == null || box.y1 > top)) top = box.y1;
                    }
                    if (top != null) { to.y += top.Value - b.y0; rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z); }
                }
                t.position = to;
                foreach (var c in rb.gameObject.GetComponentsInTree()) moved[c] = to - from;
            }

            // Triggers: two live colliders begin to overlap, one a trigger, one with a rigidbody. Along the step's
            // motion, a moving collider enters only what it meets first (ties together), as a frame would show it.
            var contact = new Dictionary<(Collider, Collider), float>();
            var first = new Dictionary<Collider, float>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider p = colliders[i], q = colliders[j];
                    if (!p.isTrigger && !q.isTrigger) continue;
                    Rigidbody bp = bodies[p], bq = bodies[q];
                    if ((bp == null && bq == null) || bp == bq) continue;
                    var f = FirstContact(p, q, moved);
                    if (f == null) continue;
                    contact[(p, q)] = f.Value;
                    if (touching.Contains((p, q))) continue;
                    foreach (var c in new[] { p, q })
                        if (moved.ContainsKey(c)) first[c] = first.TryGetValue(c, out var g) ? System.Math.Min(g, f.Value) : f.Value;
                }
            var events = contact.Where(e => !touching.Contains(e.Key)
                && (!first.TryGetValue(e.Key.Item1, out var f1) || e.Value <= f1) && (!first.TryGetValue(e.Key.Item2, out var f2) || e.Value <= f2))
                .Select(e => e.Key).ToList();
            touching.RemoveWhere(pair => !contact.ContainsKey(pair));
            touching.UnionWith(events);
            foreach (var (p, q) in events)
            {
                if (!Live(p) || !Live(q)) continue;
                Send(p.gameObject, q); Send(q.gameObject, p);
                var bp = p.body; if (bp != null && bp.gameObject != p.gameObject) Send(bp.gameObject, q);
                var bq = q.body; if (bq != null && bq.gameObject != q.gameObject) Send(bq.gameObject, p);
            }
        }

        // The first of nine points along the step (0 = its start) at which the two boxes overlap, or null.
        static float? FirstContact(Collider p, Collider q, Dictionary<Collider, Vector3> moved)
        {
            moved.TryGetValue(p, out var dp); moved.TryGetValue(q, out var dq);
            int samples = dp == Vector3.zero && dq == Vector3.zero ? 0 : 8;
            for (int k = 0; k <= samples; k++)
            {
                float back = samples == 0 ? 0 : 1 - (float)k / samples;
                var a = p.Box(p.transform.position - dp * back); var b = q.Box(q.transform.position - dq * back);
                if (a.x1 > b.x0 && b.x1 > a.x0 && a.y1 > b.y0 && b.y1 > a.y0) return samples == 0 ? 1 : (float)k / samples;
            }
            return null;
        }

        static void Send(GameObject to, Collider other)
        {
            // Only OnTriggerEnter is sent, while Unity also sends OnTriggerStay and OnTriggerExit,
            // and OnCollisionEnter for solid contacts.
            foreach (var mb in to.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && mb.enabled && Engine.Has(mb, "OnTriggerEnter")) Engine.Call(mb, "OnTriggerEnter", other);
        }

        static IEnumerable<Collider> GetComponentsInTree(this GameObject go) =>
            go.components.OfType<Collider>().Concat(go.transform.children.SelectMany(c => c.gameObject.GetComponentsInTree()));
    }
}
