// Stands in for Unity's Physics: raycasts against sphere and box colliders of active objects, and,
// each frame, Rigidbody velocities and trigger overlaps. A pair of enabled colliders that starts to
// overlap sends OnTriggerEnter(other) to both objects' scripts, and OnTriggerExit when it stops;
// only objects with a script that has one of these messages are tested against the others (a
// simplification of Unity's rigidbody and isTrigger rules).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// Only SphereCollider and BoxCollider are tested, and any other Collider type never gives
        /// a hit here. Unity casts against every collider shape.
        /// </summary>
        private const int DefaultRaycastLayers = ~(1 << 2);
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            List<RaycastHit> hits = Cast(origin, direction, distance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance)
        {
            // Cast returns the hits sorted nearest first. Unity's RaycastAll makes no promise
            // about the order of its hits.
            return Cast(origin, direction, distance, DefaultRaycastLayers).ToArray();
        }

        // Hits nearest first; a ray starting inside a collider doesn't hit it.
        private static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float distance, int layerMask)
        {
            Vector3 dir = direction.Normalized();
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0)
                    continue;
                foreach (Collider c in go.components.OfType<Collider>())
                    if (c.enabled && Hit(c, origin, dir, out RaycastHit hit) && hit.distance <= distance)
                        hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        /// <summary>
        /// Apart from spheres and boxes, colliders fall through to the final else and return false,
        /// so they are invisible to every raycast in this stub.
        /// </summary>
        private static bool Hit(Collider c, Vector3 origin, Vector3 dir, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Transform t = c.transform;
            float enter;
            Vector3 normal;
            if (c is SphereCollider s)
            {
                Vector3 center = t.TransformPoint(s.center), oc = origin - center;
                float r = Radius(s), b = Vector3.Dot(oc, dir), disc = b * b - (oc.sqrMagnitude - r * r);
                enter = -b - MathF.Sqrt(Math.Max(disc, 0f));
                if (disc < 0f || enter < 0f)
                    return false;
                normal = (origin + dir * enter - center).Normalized();
            }
            else if (c is BoxCollider box)
            {
                // Slab test in the box's local space; the ray parameter is the same there.
                Vector3 o = t.InverseTransformPoint(origin), d = t.InverseTransformPoint(origin + dir) - o;
                Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    float oi = Get(o, i), di = Get(d, i);
                    if (MathF.Abs(di) < 1e-9f)
                    {
                        if (oi < Get(min, i) || oi > Get(max, i))
                            return false;
                        continue;
                    }
                    float t1 = (Get(min, i) - oi) / di, t2 = (Get(max, i) - oi) / di;
                    if (t1 > t2)
                        (t1, t2) = (t2, t1);
                    if (t1 > near)
                    {
                        near = t1;
                        axis = i;
                    }
                    far = MathF.Min(far, t2);
                }
                if (near > far || near < 0f)
                    return false;
                enter = near;
                Vector3 local = Vector3.zero;
                local = Set(local, axis, Get(d, axis) > 0f ? -1f : 1f);
                normal = t.TransformDirection(local);
            }
            else
                return false;
            hit.point = origin + dir * enter;
            hit.normal = normal;
            hit.distance = enter;
            hit.collider = c;
            return true;
        }

        private static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

        private static Vector3 Set(Vector3 v, int i, float f)
        {
            if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f;
            return v;
        }

        private static float Radius(SphereCollider s)
        {
            Vector3 scale = s.transform.lossyScale;
            return s.radius * MathF.Max(MathF.Abs(scale.x), MathF.Max(MathF.Abs(scale.y), MathF.Abs(scale.z)));
        }

        // Rigidbody velocities, then trigger overlaps among the colliders of active objects.
        internal static void Step(List<Component> live, float deltaTime)
        {
            // Velocity is applied once per frame using that frame's deltaTime. Unity moves
            // rigidbodies on its fixed physics step instead.
            foreach (Rigidbody rb in live.OfType<Rigidbody>())
                if (!rb.destroyed)
                    rb.transform.position = rb.transform.position + rb.velocity * deltaTime;
            List<Collider> colliders = live.OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders)
            {
                if (!Listens(a.go))
                    continue;
                foreach (Collider b in colliders)
                {
                    if (ReferenceEquals(a, b) || Related(a.go, b.go))
                        continue;
                    var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    if (!now.Contains(pair) && Overlap(a, b))
                        now.Add(pair);
                }
            }
            // Pairs that stay overlapping get no OnTriggerStay message here. Unity sends one each
            // physics step while the overlap lasts.
            foreach (var pair in now)
                if (!touching.Contains(pair))
                {
                    Send(pair.Item1, "OnTriggerEnter", pair.Item2);
                    Send(pair.Item2, "OnTriggerEnter", pair.Item1);
                }
            foreach (var pair in touching)
                if (!now.Contains(pair) && Alive(pair.Item1) && Alive(pair.Item2))
                {
                    Send(pair.Item1, "OnTriggerExit", pair.Item2);
                    Send(pair.Item2, "OnTriggerExit", pair.Item1);
                }
            touching = now;
        }

        private static void Send(Collider to, string message, Collider other)
        {
            if (Alive(to) && Alive(other))
                Messenger.Send(to.go, message, other, SendMessageOptions.DontRequireReceiver, false);
        }

        private static bool Alive(Collider c)
        {
            return !c.destroyed && c.enabled && c.go.activeInHierarchy;
        }

        private static bool Listens(GameObject go)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour && (Messenger.Has(c.GetType(), "OnTriggerEnter") || Messenger.Has(c.GetType(), "OnTriggerExit")))
                    return true;
            return false;
        }

        // The same object, or one inside the other.
        private static bool Related(GameObject a, GameObject b)
        {
            for (Transform t = a.tf; !(t is null); t = t.parentTf)
                if (ReferenceEquals(t.go, b))
                    return true;
            for (Transform t = b.tf; !(t is null); t = t.parentTf)
                if (ReferenceEquals(t.go, a))
                    return true;
            return false;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Vector3.Distance(sa.transform.TransformPoint(sa.center), sb.transform.TransformPoint(sb.center)) <= Radius(sa) + Radius(sb);
            if (a is SphereCollider s1 && b is BoxCollider b1)
                return SphereBox(s1, b1);
            if (a is BoxCollider b2 && b is SphereCollider s2)
                return SphereBox(s2, b2);
            if (a is BoxCollider ba && b is BoxCollider bb)
            {
                // World-aligned bounds of both boxes.
                Bounds x = WorldBounds(ba), y = WorldBounds(bb);
                // For rotated boxes these axis-aligned bounds are larger than the boxes
                // themselves. Overlap can therefore be reported where Unity's oriented box test
                // would find none.
                Vector3 d = x.center - y.center, reach = (x.size + y.size) * 0.5f;
                return MathF.Abs(d.x) <= reach.x && MathF.Abs(d.y) <= reach.y && MathF.Abs(d.z) <= reach.z;
            }
            return false;
        }

        private static bool SphereBox(SphereCollider s, BoxCollider box)
        {
            Vector3 center = s.transform.TransformPoint(s.center), p = box.transform.InverseTransformPoint(center);
            Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
            Vector3 closest = new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
            return Vector3.Distance(box.transform.TransformPoint(closest), center) <= Radius(s);
        }

        private static Bounds WorldBounds(BoxCollider box)
        {
            Vector3 half = box.size * 0.5f;
            Bounds b = new Bounds(box.transform.TransformPoint(box.center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(box.transform.TransformPoint(box.center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z)));
            return b;
        }
    }
}
