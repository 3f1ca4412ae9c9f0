// Stand-in for the game engine's physics (UnityEngine): every collider is a sphere at its
// transform, rays meet those spheres, triggers report new overlaps and a Rigidbody moves by its
// velocity. Plain, not real physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual float Radius => 0.5f;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.prefab;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override float Radius => size.magnitude / 2;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.Live).ToList();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) =>
            Raycast(origin, direction, out hit, float.PositiveInfinity);

        /// <summary>The nearest non-trigger collider the ray meets, skipping one that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            // Triggers are always skipped here, while Unity's Raycast hits triggers by default.
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                Vector3 oc = c.transform.position - origin;
                float r = c.Radius;
                if (oc.magnitude <= r) continue;
                float b = Vector3.Dot(oc, d), disc = r * r - (oc.magnitude * oc.magnitude - b * b);
                if (disc < 0) continue;
                float t = b - (float)Math.Sqrt(disc);
                if (t < 0 || t > best) continue;
                best = t;
                hit = new RaycastHit { collider = c, distance = t, point = origin + d * t };
            }
            return hit.collider != null;
        }

        internal static void Step()
        {
            // Bodies move only by their velocity, with no gravity and no use of angularVelocity,
            // unlike Unity's Rigidbody.
            foreach (var rb in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
                rb.transform.position += rb.velocity * Time.deltaTime;

            var cols = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            // Trigger overlaps fire without either side needing a Rigidbody, and only
            // OnTriggerEnter is sent, unlike Unity.
            foreach (var a in cols.Where(c => c.isTrigger))
                foreach (var b in cols)
                {
                    if (a.gameObject == b.gameObject || now.Contains((b, a))) continue;
                    var body = a.GetComponentInParent<Rigidbody>();
                    if (body != null && body == b.GetComponentInParent<Rigidbody>()) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.Radius + b.Radius) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                foreach (var mb in a.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(mb, "OnTriggerEnter", b);
                foreach (var mb in b.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(mb, "OnTriggerEnter", a);
            }
        }

        internal static void Reset() => touching.Clear();
    }
}
