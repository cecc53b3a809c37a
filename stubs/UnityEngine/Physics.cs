// Stand-in for Unity's physics, plain: every collider is the box position ± localScale/2. Rigidbodies
// move by their velocity; the host's physics step sends the trigger and collision messages.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal Vector3 min { get { return transform.position - transform.localScale / 2; } }
        internal Vector3 max { get { return transform.position + transform.localScale / 2; } }
        internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        internal bool Overlaps(Vector3 lo, Vector3 hi)
        {
            Vector3 a = min, b = max;
            return lo.x < b.x && hi.x > a.x && lo.y < b.y && hi.y > a.y && lo.z < b.z && hi.z > a.z;
        }

        internal bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        // Moves one axis at a time; where the box's sweep along an axis meets a solid collider that
        // it was not already touching, it moves up to that collider (as Unity stops at the contact).
        // isGrounded tells whether the last move was stopped from below.
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            isGrounded = false;
            var solids = new List<Collider>();
            foreach (Collider c in Host.Colliders())
                if (!c.isTrigger && !Host.SameTree(c, this) && !c.Overlaps(min, max)) solids.Add(c);
            float[] step = { motion.x, motion.y, motion.z };
            for (int axis = 0; axis < 3; axis++)
            {
                foreach (Collider c in solids)
                {
                    float s = step[axis];
                    if (!c.Overlaps(min + Along(axis, Math.Min(0, s)), max + Along(axis, Math.Max(0, s)))) continue;
                    float gap = s > 0 ? Get(c.min, axis) - Get(max, axis) : Get(c.max, axis) - Get(min, axis);
                    step[axis] = s > 0 ? Math.Max(0, gap - 1e-4f) : Math.Min(0, gap + 1e-4f);
                    if (axis == 1 && s < 0) isGrounded = true;
                }
                transform.position += Along(axis, step[axis]);
            }
        }

        static Vector3 Along(int axis, float s) { return new Vector3(axis == 0 ? s : 0, axis == 1 ? s : 0, axis == 2 ? s : 0); }
        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Vector3 relativeVelocity;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit); }

        // The nearest solid box along the ray, boxes that contain the origin skipped.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (Collider c in Host.Colliders())
            {
                // Triggers are always skipped, unlike Unity, where raycasts hit triggers by
                // default (Physics.queriesHitTriggers).
                if (c.isTrigger || c.Contains(origin)) continue;
                float near = 0, far = float.MaxValue;
                float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
                float[] lo = { c.min.x, c.min.y, c.min.z }, hi = { c.max.x, c.max.y, c.max.z };
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-7f) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
                    float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < hit.distance)
                    hit = new RaycastHit { distance = near, point = origin + d * near, collider = c };
            }
            return hit.collider != null;
        }
    }
}
