// Stand-in for the Unity engine: colliders, Rigidbody and Physics queries on the colliders' positions and sizes.
// Trigger messages (OnTriggerEnter/Stay/Exit) are sent each physics step between a trigger collider and another
// collider whose world bounds overlap, when one of them has a Rigidbody. Bodies move by their velocity (no gravity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    [Serializable]
    public struct LayerMask
    {
        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
    }

    public struct Bounds
    {
        Vector3 m_Center, m_Extents;

        public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
        public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
        public Vector3 min { get { return m_Center - m_Extents; } }
        public Vector3 max { get { return m_Center + m_Extents; } }

        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }

        public bool Intersects(Bounds o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }

        public void Encapsulate(Vector3 p)
        {
            Vector3 a = Vector3.Min(min, p), b = Vector3.Max(max, p);
            m_Center = (a + b) * 0.5f;
            m_Extents = (b - a) * 0.5f;
        }

        public void Encapsulate(Bounds o) { Encapsulate(o.min); Encapsulate(o.max); }

        public Vector3 ClosestPoint(Vector3 p) { return Vector3.Min(Vector3.Max(p, min), max); }

        public override string ToString() { return "Center: " + m_Center + ", Extents: " + m_Extents; }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal bool Active { get { return m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.m_Live && m_GameObject.activeInHierarchy; } }

        /// <summary>World bounds of the shape.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>Distance along the ray to the shape, or -1.</summary>
        internal virtual float RayDistance(Ray ray) { return -1f; }

        /// <summary>Point of the shape closest to p.</summary>
        public virtual Vector3 ClosestPoint(Vector3 p) { return bounds.ClosestPoint(p); }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float d = Active ? RayDistance(ray) : -1f;
            if (d < 0f || d > maxDistance) return false;
            hitInfo = Physics.MakeHit(this, ray, d);
            return true;
        }

        internal static float MaxAbs(Vector3 v) { return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z))); }

        internal static float RaySphere(Ray ray, Vector3 c, float r)
        {
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float cc = oc.sqrMagnitude - r * r;
            // A ray that starts inside the sphere hits at distance 0; Unity raycasts do not report
            // colliders they start inside.
            if (cc <= 0f) return 0f;
            float disc = b * b - cc;
            if (disc < 0f) return -1f;
            float t = -b - (float)Math.Sqrt(disc);
            return t >= 0f ? t : -1f;
        }
    }

    public class BoxCollider : Collider
    {
        Vector3 m_Center = Vector3.zero;
        Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        public override Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.TransformPoint(m_Center), Vector3.zero);
                Vector3 e = m_Size * 0.5f;
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(m_Center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return b;
            }
        }

        internal override float RayDistance(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = m_Center - m_Size * 0.5f, max = m_Center + m_Size * 0.5f;
            float tmin = 0f, tmax = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return -1f;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1f;
            }
            // An origin inside the box leaves tmin at 0, a hit at the ray's start; Unity raycasts
            // skip a collider the ray begins inside.
            return tmin;
        }

        public override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            Vector3 min = m_Center - m_Size * 0.5f, max = m_Center + m_Size * 0.5f;
            return transform.TransformPoint(Vector3.Min(Vector3.Max(l, min), max));
        }
    }

    public class CapsuleCollider : Collider
    {
        Vector3 m_Center = Vector3.zero;
        float m_Radius = 0.5f;
        float m_Height = 2f;
        int m_Direction = 1;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        public int direction { get { return m_Direction; } set { m_Direction = value; } }

        internal void Segment(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 s = transform.lossyScale;
            int k = Mathf.Clamp(m_Direction, 0, 2);
            Vector3 axis = k == 0 ? Vector3.right : k == 2 ? Vector3.forward : Vector3.up;
            float axisScale = Math.Abs(s[k]);
            float other = k == 0 ? Math.Max(Math.Abs(s.y), Math.Abs(s.z)) : k == 1 ? Math.Max(Math.Abs(s.x), Math.Abs(s.z)) : Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            r = m_Radius * other;
            float half = Math.Max(0f, m_Height * axisScale * 0.5f - r);
            Vector3 c = transform.TransformPoint(m_Center);
            Vector3 dir = transform.rotation * axis;
            a = c - dir * half;
            b = c + dir * half;
        }

        public override Bounds bounds
        {
            get
            {
                Vector3 a, b;
                float r;
                Segment(out a, out b, out r);
                Bounds bb = new Bounds(a, new Vector3(r, r, r) * 2f);
                bb.Encapsulate(new Bounds(b, new Vector3(r, r, r) * 2f));
                return bb;
            }
        }

        internal override float RayDistance(Ray ray)
        {
            Vector3 a, b;
            float r;
            Segment(out a, out b, out r);
            // The capsule is tested as a row of spheres along its segment, one every half radius,
            // so the hit distance is approximate; Unity tests the exact capsule.
            int n = Math.Max(1, (int)Math.Ceiling((b - a).magnitude / Math.Max(r * 0.5f, 1e-4f)));
            float best = -1f;
            for (int i = 0; i <= n; i++)
            {
                float t = RaySphere(ray, Vector3.Lerp(a, b, (float)i / n), r);
                if (t >= 0f && (best < 0f || t < best)) best = t;
            }
            return best;
        }

        public override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 a, b;
            float r;
            Segment(out a, out b, out r);
            Vector3 ab = b - a;
            float t = ab.sqrMagnitude < 1e-12f ? 0f : Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude);
            Vector3 c = a + ab * t, d = p - c;
            return d.magnitude <= r ? p : c + d.normalized * r;
        }
    }

    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        float m_Mass = 1f;
        bool m_IsKinematic;

        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public float mass { get { return m_Mass; } set { m_Mass = Math.Max(1e-7f, value); } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (m_IsKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: m_Velocity += force / m_Mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: m_Velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: m_Velocity += force / m_Mass; break;
                case ForceMode.VelocityChange: m_Velocity += force; break;
            }
        }

        /// <summary>
        /// The position is set on the transform at once, whereas Unity applies MovePosition during
        /// the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }

        internal void Integrate(float dt)
        {
            // Only velocity moves a body: no gravity, drag or collision response is applied, while
            // Unity applies gravity when useGravity is on, which is its default.
            if (m_IsKinematic || m_Velocity.sqrMagnitude == 0f) return;
            transform.position += m_Velocity * dt;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static bool queriesHitTriggers { get; set; } = true;

        internal static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.LiveGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is Collider col && col.enabled) list.Add(col);
            }
            return list;
        }

        static bool Accept(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            if (c.isTrigger && (q == QueryTriggerInteraction.Ignore || q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers)) return false;
            return true;
        }

        internal static RaycastHit MakeHit(Collider c, Ray ray, float d)
        {
            RaycastHit h = new RaycastHit();
            h.m_Collider = c;
            h.distance = d;
            h.point = ray.GetPoint(d);
            Vector3 n = h.point - c.bounds.center;
            // The normal points from the collider's bounds centre to the hit point, not along the
            // surface normal Unity reports; for a box hit away from its face centre the two
            // differ.
            h.normal = n.sqrMagnitude > 1e-12f ? n.normalized : -ray.direction;
            return h;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                if (!Accept(c, layerMask, queryTriggerInteraction)) continue;
                float d = c.RayDistance(ray);
                if (d >= 0f && d <= maxDistance) hits.Add(MakeHit(c, ray, d));
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders())
                if (Accept(c, layerMask, queryTriggerInteraction) && (c.ClosestPoint(position) - position).magnitude <= radius) list.Add(c);
            return list.ToArray();
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return OverlapSphere(position, radius, layerMask, queryTriggerInteraction).Length > 0;
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            // An infinite maxDistance is cut to 1000 units here; Unity sweeps without such a
            // limit.
            float length = float.IsInfinity(maxDistance) ? 1000f : maxDistance;
            foreach (Collider c in Colliders())
            {
                if (!Accept(c, layerMask, queryTriggerInteraction)) continue;
                // closest approach of the collider to the swept segment
                Vector3 a = ray.origin, b = ray.GetPoint(length);
                Vector3 p = c.ClosestPoint(a);
                for (int i = 0; i < 4; i++)
                {
                    float t = Mathf.Clamp01(Vector3.Dot(p - a, b - a) / Math.Max((b - a).sqrMagnitude, 1e-12f));
                    p = c.ClosestPoint(Vector3.Lerp(a, b, t));
                }
                // The reported distance is the projection of the closest point onto the ray, not
                // how far the sphere travels before touching, which is what Unity reports.
                float along = Mathf.Clamp(Vector3.Dot(p - a, ray.direction), 0f, length);
                Vector3 onRay = ray.GetPoint(along);
                // Colliders that the sphere already overlaps at the origin are kept here; Unity's
                // SphereCast leaves them out.
                if ((p - onRay).magnitude > radius) continue;
                RaycastHit h = MakeHit(c, ray, along);
                h.point = p;
                hits.Add(h);
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return SphereCastAll(new Ray(origin, direction), radius, maxDistance, layerMask);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = SphereCastAll(ray, radius, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return SphereCast(new Ray(origin, direction), radius, out hitInfo, maxDistance, layerMask);
        }

        // ---- the physics step: bodies move, trigger messages ----
        static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider> all = Colliders();
            foreach (GameObject go in Engine.LiveGameObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (c is Rigidbody rb) rb.Integrate(dt);

            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Rigidbody[] body = new Rigidbody[all.Count];
            Bounds?[] bounds = new Bounds?[all.Count];
            for (int i = 0; i < all.Count; i++) body[i] = all[i].attachedRigidbody;
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    // Pairs of solid colliders are skipped, so no OnCollision messages are sent
                    // and such colliders pass through each other, unlike in Unity.
                    if (!all[i].isTrigger && !all[j].isTrigger) continue;
                    if (body[i] == null && body[j] == null || body[i] != null && body[i] == body[j]) continue;
                    if (bounds[i] == null) bounds[i] = all[i].bounds;
                    if (bounds[j] == null) bounds[j] = all[j].bounds;
                    // Overlap is tested on axis-aligned world bounds, so rotated boxes or capsules
                    // can trigger without really touching; Unity tests the actual shapes.
                    if (bounds[i].Value.Intersects(bounds[j].Value)) now.Add(Order(all[i], all[j]));
                }
            foreach ((Collider, Collider) p in now)
                Send(p, s_Touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach ((Collider, Collider) p in new List<(Collider, Collider)>(s_Touching))
                if (!now.Contains(p)) Send(p, "OnTriggerExit");
            s_Touching.Clear();
            foreach ((Collider, Collider) p in now) s_Touching.Add(p);
        }

        static (Collider, Collider) Order(Collider a, Collider b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
        }

        static void Send((Collider, Collider) p, string message)
        {
            SendTo(p.Item1, p.Item2, message);
            SendTo(p.Item2, p.Item1, message);
        }

        static void SendTo(Collider self, Collider other, string message)
        {
            if (self.m_Destroyed || self.m_GameObject == null || self.m_GameObject.m_Destroyed) return;
            Engine.SendMessageTo(self.m_GameObject, message, other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendMessageTo(rb.gameObject, message, other);
        }

        internal static void ResetPhysics() { s_Touching.Clear(); }
    }
}
