// Stand-in for the Unity engine, not the engine itself: plain physics with no gravity, no friction
// and no collision response. Bodies move by their velocity; colliders are boxes along the axes
// that tell the behaviours when they start, go on and stop overlapping.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;

        public void AddForce(Vector3 force, ForceMode mode) =>
            velocity += (mode == ForceMode.Force ? force * Physics.step : force) / mass;
    }

    /// <summary>A box of this size around its transform's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;
        public bool enabled = true;
        internal Vector3 min => transform.position - size / 2;
        internal Vector3 max => transform.position + size / 2;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        internal const float step = 0.02f;
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>Moves the bodies, then sends the trigger and collision messages of the pairs that overlap.</summary>
        internal static void Step()
        {
            foreach (var body in Engine.All<Rigidbody>())
                body.transform.position += body.velocity * step;
            var live = Engine.All<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (Overlaps(live[i], live[j].min, live[j].max))
                        now.Add((live[i], live[j]));
            foreach (var (a, b) in now)
            {
                // Solid pairs get only OnCollisionEnter here; Unity also sends OnCollisionStay and
                // OnCollisionExit, and sends these messages only when one of the pair has a
                // Rigidbody.
                bool trigger = a.isTrigger || b.isTrigger, stays = contacts.Contains((a, b));
                if (trigger)
                    Tell(a, b, stays ? "OnTriggerStay" : "OnTriggerEnter", true);
                else if (!stays)
                    Tell(a, b, "OnCollisionEnter", false);
            }
            foreach (var (a, b) in contacts.Where(pair => !now.Contains(pair)))
                if (a.isTrigger || b.isTrigger)
                    Tell(a, b, "OnTriggerExit", true);
            contacts = now;
        }

        /// <summary>
        /// The orientation is ignored here, while Unity turns the box by it.
        /// </summary>
        public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation, int layerMask) =>
            Fill(results, layerMask, c => Overlaps(c, center - halfExtents, center + halfExtents));

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask) =>
            Fill(results, layerMask, c =>
            {
                var nearest = new Vector3(Math.Clamp(position.x, c.min.x, c.max.x), Math.Clamp(position.y, c.min.y, c.max.y),
                    Math.Clamp(position.z, c.min.z, c.max.z));
                return (nearest - position).magnitude < radius;
            });

        static int Fill(Collider[] results, int layerMask, Func<Collider, bool> hits)
        {
            int count = 0;
            foreach (var c in Engine.All<Collider>())
                if (count < results.Length && c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && hits(c))
                    results[count++] = c;
            return count;
        }

        static bool Overlaps(Collider c, Vector3 min, Vector3 max) =>
            c.min.x < max.x && min.x < c.max.x && c.min.y < max.y && min.y < c.max.y && c.min.z < max.z && min.z < c.max.z;

        static void Tell(Collider a, Collider b, string message, bool trigger)
        {
            a.gameObject.Send(message, trigger ? b : (object)new Collision { gameObject = b.gameObject });
            b.gameObject.Send(message, trigger ? a : (object)new Collision { gameObject = a.gameObject });
        }
    }
}
