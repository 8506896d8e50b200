// Stand-in for the Unity engine: Camera (one fixed perspective projection), Ray, colliders as boxes,
// ray casts against them, Rigidbody (values only) and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Perspective camera looking down its transform's +z, vertical field of view 60 degrees, over the
    // fixed screen (Screen.width x Screen.height). WorldToScreenPoint and ScreenPointToRay are exact inverses.
    public sealed class Camera : Behaviour
    {
        const float VerticalFov = 60f;

        // The first active, enabled camera tagged MainCamera, in creation order.
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.LiveObjects())
                {
                    if (g.tag != "MainCamera" || !g.activeInHierarchy) continue;
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        static float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(VerticalFov * 0.5f * Mathf.Deg2Rad); } }

        // x, y in pixels; z is the depth along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Math.Abs(p.z) < 1e-12f) p.z = 1e-12f;
            float f = Focal;
            return new Vector3(Screen.width * 0.5f + p.x / p.z * f, Screen.height * 0.5f + p.y / p.z * f, p.z);
        }

        // The point at depth position.z along the camera's forward axis.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float f = Focal;
            var local = new Vector3((position.x - Screen.width * 0.5f) / f * position.z, (position.y - Screen.height * 0.5f) / f * position.z, position.z);
            return transform.position + transform.rotation * local;
        }

        // A ray from the camera's position through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float f = Focal;
            var local = new Vector3((position.x - Screen.width * 0.5f) / f, (position.y - Screen.height * 0.5f) / f, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;

        public Collider collider { get { return m_Collider; } }
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    // A collider is a box in its transform's space (rotation and scale included).
    public class Collider : Component
    {
        internal virtual Vector3 BoxCenter { get { return Vector3.zero; } }
        internal virtual Vector3 BoxSize { get { return Vector3.one; } }

        // Distance along the ray to where it enters the box; the ray must start outside the box.
        internal bool Intersect(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 c = BoxCenter, size = BoxSize;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float h = Math.Abs(size[i]) * 0.5f, lo = c[i] - h, hi = c[i] + h;
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < lo || o[i] > hi) return false;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) tmin = t1;
                if (t2 < tmax) tmax = t2;
            }
            if (float.IsNegativeInfinity(tmin) || tmin > tmax || tmin < 0f || tmin > maxDistance) return false;
            hit.m_Collider = this;
            hit.distance = tmin;
            hit.point = ray.GetPoint(tmin);
            return true;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 BoxCenter { get { return center; } }
        internal override Vector3 BoxSize { get { return size; } }
    }

    // Taken as a unit box around its transform.
    public sealed class MeshCollider : Collider
    {
    }

    public sealed class Rigidbody : Component
    {
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance);
        }

        // Every collider on an active object that the ray enters, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            if (ray.direction.sqrMagnitude < 1e-12f) return hits.ToArray();
            foreach (GameObject g in Engine.LiveObjects())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (c is Collider col && !c.destroyed && col.Intersect(ray, maxDistance, out RaycastHit hit)) hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }

    public struct LayerMask
    {
    }
}
