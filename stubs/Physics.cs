// Stand-in for the Unity engine's physics (UnityEngine): colliders as axis-aligned boxes, rigidbodies
// with gravity that rest on solid colliders, trigger and collision messages, ray and sphere casts.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public PhysicMaterial material;
        public Vector3 center;
        internal virtual Vector3 HalfSize { get { return Vector3.zero; } }

        internal Vector3 Min { get { return transform.TransformPoint(center) - Extent; } }
        internal Vector3 Max { get { return transform.TransformPoint(center) + Extent; } }
        Vector3 Extent { get { Vector3 s = Vector3.Scale(transform.lossyScale, HalfSize); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 HalfSize { get { return size / 2; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 HalfSize { get { return new Vector3(radius, radius, radius); } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        internal override Vector3 HalfSize { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // There is no mass in this stub, so both modes act as if the mass were 1; Unity
            // divides by the Rigidbody's mass.
            velocity += force * (mode == ForceMode.Force ? Time.deltaTime : 1);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    /// <summary>
    /// Unity's enum also has Collide, which hits triggers whatever queriesHitTriggers says; this
    /// stub has no such value.
    /// </summary>
    public enum QueryTriggerInteraction { UseGlobal, Ignore }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public static bool queriesHitTriggers = true;
        static HashSet<Tuple<Collider, Collider>> triggers = new HashSet<Tuple<Collider, Collider>>(), contacts = new HashSet<Tuple<Collider, Collider>>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return SphereCast(origin, 0, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
            int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            bool hitTriggers = queryTriggerInteraction == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
            Vector3 dir = direction.normalized, grow = new Vector3(radius, radius, radius);
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !hitTriggers)) continue;
                Vector3 min = c.Min - grow, max = c.Max + grow;
                if (Inside(origin, min, max)) continue;
                float enter = 0, exit = maxDistance;
                int axis = -1;
                for (int i = 0; i < 3; i++)
                {
                    float o = Get(origin, i), d = Get(dir, i);
                    if (Math.Abs(d) < 1e-9f) { if (o < Get(min, i) || o > Get(max, i)) exit = -1; continue; }
                    float t1 = (Get(min, i) - o) / d, t2 = (Get(max, i) - o) / d;
                    if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); axis = i; }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (axis < 0 || enter > exit || enter >= hitInfo.distance) continue;
                Vector3 normal = Vector3.zero;
                Set(ref normal, axis, -Math.Sign(Get(dir, axis)));
                hitInfo = new RaycastHit { distance = enter, point = origin + dir * enter - normal * radius, normal = normal, collider = c };
            }
            return hitInfo.collider != null;
        }

        static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
        static void Set(ref Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; }
        static bool Inside(Vector3 p, Vector3 min, Vector3 max) { return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z; }

        static float Overlap(Collider a, Collider b, int i)
        {
            return Math.Min(Get(a.Max, i) - Get(b.Min, i), Get(b.Max, i) - Get(a.Min, i));
        }

        static List<Collider> Live()
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
        }

        // One step a frame: move the rigidbodies, push them out of solid colliders, then send the messages.
        internal static void Step()
        {
            List<Collider> live = Live();
            foreach (Rigidbody rb in live.Select(c => c.GetComponent<Rigidbody>()).Where(r => r).Distinct().ToList())
            {
                // This runs once a frame with Time.deltaTime, while Unity steps physics at a fixed
                // timestep.
                rb.velocity += gravity * Time.deltaTime;
                rb.velocity *= Math.Max(0, 1 - rb.drag * Time.deltaTime);
                rb.transform.position += rb.velocity * Time.deltaTime;
                foreach (Collider own in live.Where(c => c.gameObject == rb.gameObject && !c.isTrigger))
                    foreach (Collider other in live.Where(c => c.gameObject != rb.gameObject && !c.isTrigger))
                    {
                        int axis = Enumerable.Range(0, 3).OrderBy(i => Overlap(own, other, i)).First();
                        float depth = Overlap(own, other, axis);
                        if (depth <= 0) continue;
                        float side = Get(own.Min + own.Max, axis) >= Get(other.Min + other.Max, axis) ? 1 : -1;
                        Vector3 push = Vector3.zero, v = rb.velocity;
                        Set(ref push, axis, side * depth);
                        rb.transform.position += push;
                        if (Get(v, axis) * side < 0) Set(ref v, axis, 0);
                        rb.velocity = v;
                    }
            }

            HashSet<Tuple<Collider, Collider>> nowTriggers = new HashSet<Tuple<Collider, Collider>>(), nowContacts = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || (!a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>())) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!Enumerable.Range(0, 3).All(k => Overlap(a, b, k) > (trigger ? 0 : -0.01f))) continue;
                    (trigger ? nowTriggers : nowContacts).Add(pair);
                    // Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay and
                    // OnTriggerExit.
                    if (trigger && !triggers.Contains(pair)) SendBoth(pair, "OnTriggerEnter", c => c);
                    bool stay = contacts.Contains(pair);
                    if (!trigger && !(stay && Asleep(a) && Asleep(b))) SendBoth(pair, stay ? "OnCollisionStay" : "OnCollisionEnter", c => new Collision { collider = c });
                }
            foreach (Tuple<Collider, Collider> gone in contacts.Where(p => !nowContacts.Contains(p) && p.Item1 && p.Item2))
                SendBoth(gone, "OnCollisionExit", c => new Collision { collider = c });
            triggers = nowTriggers;
            contacts = nowContacts;
        }

        // A body at rest sleeps, and a sleeping body gets no OnCollisionStay, as in Unity.
        static bool Asleep(Collider c)
        {
            Rigidbody rb = c.GetComponent<Rigidbody>();
            return !rb || rb.velocity == Vector3.zero;
        }

        static void SendBoth(Tuple<Collider, Collider> pair, string message, Func<Collider, object> about)
        {
            Engine.SendAll(pair.Item1.gameObject, message, about(pair.Item2));
            Engine.SendAll(pair.Item2.gameObject, message, about(pair.Item1));
        }

        internal static void Reset()
        {
            triggers.Clear();
            contacts.Clear();
        }
    }
}
