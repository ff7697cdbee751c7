// Stand-in for Unity's UnityEngine.Collider, BoxCollider, Collision, Bounds, Ray, RaycastHit, and Physics
// (engine API): box bounds from the transform, overlap messages (sent by the frame
// loop) and ray tests; not Unity's code.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Intersects(Bounds o)
        {
            Vector3 a0 = min, a1 = max, b0 = o.min, b1 = o.max;
            return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
        }

        public bool Contains(Vector3 p)
        {
            Vector3 a0 = min, a1 = max;
            return p.x >= a0.x && p.x <= a1.x && p.y >= a0.y && p.y <= a1.y && p.z >= a0.z && p.z <= a1.z;
        }

        // Slab test; distance along the (normalized) ray to the entry point.
        internal bool IntersectRay(Ray ray, out float distance)
        {
            float tmin = 0f, tmax = float.MaxValue;
            Vector3 o = ray.origin, d = ray.direction, a0 = min, a1 = max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < a0[i] || o[i] > a1[i]) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (a0[i] - o[i]) / d[i], t2 = (a1[i] - o[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { distance = 0f; return false; }
            }
            distance = tmin;
            return true;
        }
    }

    public class Collider : Component
    {
        internal bool enabledFlag = true;
        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
        public bool isTrigger { get; set; }

        protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        protected virtual Vector3 LocalSize { get { return Vector3.one; } }

        // World box: the transform's position plus the centre, sized by the lossy scale.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 abs = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                // The size is only scaled, never turned with the rotation, so a rotated box gets
                // the same extents as an unrotated one; Unity's bounds instead enclose the rotated
                // box.
                return new Bounds(transform.position + transform.rotation * Vector3.Scale(s, LocalCenter), Vector3.Scale(abs, LocalSize));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        protected override Vector3 LocalCenter { get { return center; } }
        protected override Vector3 LocalSize { get { return size; } }
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        Vector3 o, d;
        public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
        public Vector3 origin { get { return o; } set { o = value; } }
        public Vector3 direction { get { return d; } set { d = value.normalized; } }
        internal Vector3 GetPoint(float distance) { return o + d * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = -5;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        // Nearest enabled, non-trigger collider of an active scene object whose box the ray meets
        // (a box the ray starts in is not hit).
        static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject g in Engine.SceneObjects)
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (Collider c in g.components.OfType<Collider>())
                {
                    // Trigger colliders are always skipped here, while Unity's Raycast hits
                    // triggers by default.
                    if (!c.enabledFlag || c.isTrigger || c.destroyed) continue;
                    Bounds b = c.bounds;
                    if (b.Contains(ray.origin)) continue;
                    if (b.IntersectRay(ray, out float dist) && dist <= maxDistance && dist < best)
                    {
                        best = dist;
                        // The normal is always the reverse of the ray direction, whereas Unity
                        // reports the normal of the surface that was hit.
                        hitInfo = new RaycastHit { point = ray.GetPoint(dist), distance = dist, collider = c, normal = -ray.direction };
                    }
                }
            }
            return best < float.MaxValue;
        }
    }
}
