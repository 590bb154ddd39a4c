// Stand-in for the Unity engine's physics and navigation, plainly: box colliders whose world boxes
// overlap for the first time send OnTriggerEnter (3D) / OnTriggerEnter2D (2D) to both objects'
// scripts each frame; Physics2D.Raycast finds the nearest 2D box along a ray; NavMeshAgent walks
// straight toward its destination at its speed; Rigidbody.MovePosition moves the body.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal abstract bool TwoD { get; }
        internal abstract Vector3 Min { get; }
        internal abstract Vector3 Max { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override bool TwoD { get { return false; } }
        Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.localScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
        internal override Vector3 Min { get { return transform.position + center - Half; } }
        internal override Vector3 Max { get { return transform.position + center + Half; } }
    }

    /// <summary>The 2D collider; an ordinary Collider so that the overlap test serves both.</summary>
    public class Collider2D : Collider
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);
        internal override bool TwoD { get { return true; } }
        Vector3 Half { get { return new Vector3(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y), 0) * 0.5f; } }
        internal override Vector3 Min { get { return transform.position + (Vector3)offset - Half; } }
        internal override Vector3 Max { get { return transform.position + (Vector3)offset + Half; } }
    }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody : Component
    {
        public void MovePosition(Vector3 p) { transform.position = p; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? target;
        public Vector3 destination { get { return target ?? transform.position; } set { target = value; } }
        /// <summary>
        /// No path is planned over a navigation mesh. Physics.Step moves the agent in a straight
        /// line toward the point, and the call always answers true, unlike Unity.
        /// </summary>
        public bool SetDestination(Vector3 p)
        {
            target = p;
            return true;
        }
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static bool Live(Collider c) { return c.enabled && c.gameObject.activeInHierarchy; }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            bool xy = amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y;
            return a.TwoD ? xy : xy && amin.z <= bmax.z && bmin.z <= amax.z;
        }

        internal static void Step()
        {
            foreach (NavMeshAgent agent in Object.FindObjectsOfType(typeof(NavMeshAgent)).Cast<NavMeshAgent>())
                if (agent.enabled) agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.destination, agent.speed * Time.deltaTime);

            List<Collider> all = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(Live).ToList();
            touching.RemoveWhere(p => !Live(p.Item1) || !Live(p.Item2) || !Overlap(p.Item1, p.Item2));
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // The isTrigger flag is ignored, and no Rigidbody is needed: any two
                    // overlapping colliders of the same kind send the enter message. Unity sends
                    // OnTriggerEnter only when at least one collider is a trigger and a Rigidbody
                    // is involved.
                    if (a.gameObject == b.gameObject || a.TwoD != b.TwoD || !Overlap(a, b)) continue;
                    if (!touching.Add(Tuple.Create(a, b))) continue;
                    string message = a.TwoD ? "OnTriggerEnter2D" : "OnTriggerEnter";
                    foreach (Component c in a.gameObject.components.ToList()) Engine.Send(c, message, b);
                    foreach (Component c in b.gameObject.components.ToList()) Engine.Send(c, message, a);
                }
        }
    }

    public static class Physics2D
    {
        /// <summary>The nearest live 2D collider on the mask that the ray meets within distance.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = distance;
            Vector2 d = direction * (1 / Math.Max(direction.magnitude, 1e-6f));
            foreach (Collider2D c in Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float near = 0, far = bestT;
                if (!Slab(origin.x, d.x, c.Min.x, c.Max.x, ref near, ref far) || !Slab(origin.y, d.y, c.Min.y, c.Max.y, ref near, ref far)) continue;
                bestT = near;
                best.collider = c;
            }
            return best;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
