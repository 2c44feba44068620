// Stand-in for UnityEngine's physics: colliders tested by real ray casts (boxes, spheres, meshes by their bounds), a simply integrated Rigidbody that stops on the static colliders it meets, and Physics.Raycast(All).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public enum CollisionDetectionMode
    {
        Discrete = 0,
        Continuous = 1,
        ContinuousDynamic = 2
    }

    public enum PhysicMaterialCombine
    {
        Average = 0,
        Multiply = 1,
        Minimum = 2,
        Maximum = 3
    }

    public class PhysicMaterial : Object
    {
        public float bounciness;
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
        public PhysicMaterialCombine frictionCombine = PhysicMaterialCombine.Average;
        public PhysicMaterialCombine bounceCombine = PhysicMaterialCombine.Average;

        public PhysicMaterial()
        {
        }
    }

    /// <summary>
    /// Carries only the other collider's object; Unity's Collision also gives contacts, relative
    /// velocity and impulse, which this stub does not have.
    /// </summary>
    public class Collision
    {
        private readonly Collider m_Collider;

        internal Collision(Collider collider)
        {
            m_Collider = collider;
        }

        public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // World-space axis-aligned bounds.
        public virtual Bounds bounds
        {
            get
            {
                Vector3 center, size;
                LocalBox(out center, out size);
                Matrix4x4 m = transform.localToWorldMatrix;
                Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
                Vector3 e = size * 0.5f;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    b.Encapsulate(m.MultiplyPoint3x4(corner));
                }
                return b;
            }
        }

        // The local box the collider is tested as (boxes and meshes).
        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.one;
        }

        internal virtual bool RaycastWorld(Ray ray, float maxDistance, out RaycastHit hit)
        {
            Vector3 center, size;
            LocalBox(out center, out size);
            return RaycastBox(center, size, ray, maxDistance, out hit);
        }

        // Oriented box test in the collider's local space; uv = the hit's local x, y across the box.
        internal bool RaycastBox(Vector3 center, Vector3 size, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            Vector3 lo = center - size * 0.5f;
            Vector3 hi = center + size * 0.5f;
            float tEnter, tExit;
            int axis;
            if (!Bounds.Slab(o, d, lo, hi, out tEnter, out tExit, out axis) || tEnter < 0f || tEnter > maxDistance)
            {
                return false;
            }
            Vector3 localNormal = Vector3.zero;
            localNormal[axis] = d[axis] > 0f ? -1f : 1f;
            // Normals go through the inverse transpose of the local-to-world matrix.
            Vector3 n = new Vector3(
                toLocal.m00 * localNormal.x + toLocal.m10 * localNormal.y + toLocal.m20 * localNormal.z,
                toLocal.m01 * localNormal.x + toLocal.m11 * localNormal.y + toLocal.m21 * localNormal.z,
                toLocal.m02 * localNormal.x + toLocal.m12 * localNormal.y + toLocal.m22 * localNormal.z);
            Vector3 lp = o + d * tEnter;
            hit.m_Point = ray.GetPoint(tEnter);
            hit.m_Normal = n.normalized;
            hit.m_Distance = tEnter;
            hit.m_UV = new Vector2(size.x != 0f ? Mathf.Clamp01((lp.x - lo.x) / size.x) : 0.5f,
                size.y != 0f ? Mathf.Clamp01((lp.y - lo.y) / size.y) : 0.5f);
            hit.m_Collider = this;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public float radius { get; set; } = 0.5f;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = Vector3.one * (radius * 2f);
        }

        private float WorldRadius(Matrix4x4 m)
        {
            float sx = new Vector3(m.m00, m.m10, m.m20).magnitude;
            float sy = new Vector3(m.m01, m.m11, m.m21).magnitude;
            float sz = new Vector3(m.m02, m.m12, m.m22).magnitude;
            return radius * Math.Max(sx, Math.Max(sy, sz));
        }

        public override Bounds bounds
        {
            get
            {
                Matrix4x4 m = transform.localToWorldMatrix;
                float r = WorldRadius(m);
                return new Bounds(m.MultiplyPoint3x4(center), Vector3.one * (r * 2f));
            }
        }

        // Spheres are scaled by the largest axis of the lossy scale; a ray starting inside misses.
        internal override bool RaycastWorld(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Matrix4x4 m = transform.localToWorldMatrix;
            Vector3 c = m.MultiplyPoint3x4(center);
            float r = WorldRadius(m);
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float cc = oc.sqrMagnitude - r * r;
            if (cc < 0f)
            {
                return false;
            }
            float disc = b * b - cc;
            if (disc < 0f)
            {
                return false;
            }
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f || t > maxDistance)
            {
                return false;
            }
            hit.m_Point = ray.GetPoint(t);
            hit.m_Normal = r > 0f ? (hit.m_Point - c) / r : -ray.direction;
            hit.m_Distance = t;
            hit.m_Collider = this;
            return true;
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }

        // Tested by the mesh's bounds (kept by the mesh as its vertices are set) when it has
        // vertices, else as a unit box.
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            // Unity tests a MeshCollider against the mesh's triangles, and one with no mesh
            // collides with nothing; here both cases are tested as a box.
            if (sharedMesh == null || sharedMesh.mVertices.Length == 0)
            {
                c = Vector3.zero;
                s = Vector3.one;
                return;
            }
            Bounds b = sharedMesh.bounds;
            c = b.center;
            s = b.size;
        }
    }

    public class Rigidbody : Component
    {
        private const float MaxAngularVelocity = 7f;
        private static bool ticking;
        private List<Collider> contacts = new List<Collider>();

        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public Vector3 centerOfMass { get; set; }

        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        public Rigidbody()
        {
            // One handler moves every rigidbody in the loaded scenes each frame.
            if (!ticking)
            {
                ticking = true;
                Player.Ticked += Tick;
            }
        }

        // Called by Player.Reset: the next rigidbody made hooks the handler again.
        internal static void StopTicking()
        {
            Player.Ticked -= Tick;
            ticking = false;
        }

        private static void Tick(float dt)
        {
            // Bodies move once per Player tick by that tick's dt; Unity steps physics in fixed
            // steps of Time.fixedDeltaTime, so the count and size of steps differ from a player
            // run.
            if (dt <= 0f)
            {
                return;
            }
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (body != null && body.gameObject.activeInHierarchy)
                {
                    body.Integrate(dt);
                }
            }
        }

        // Explicit Euler step: gravity, linear drag, then move and turn the transform.
        private void Integrate(float dt)
        {
            if (isKinematic)
            {
                return;
            }
            Vector3 v = velocity;
            if (useGravity)
            {
                v += Physics.gravity * dt;
            }
            v *= 1f / (1f + drag * dt);
            velocity = v;
            Vector3 w = angularVelocity * (1f / (1f + angularDrag * dt));
            if (w.magnitude > MaxAngularVelocity)
            {
                w = w.normalized * MaxAngularVelocity;
            }
            angularVelocity = w;
            Transform t = transform;
            if (v.sqrMagnitude > 0f && !Blocked(v * dt))
            {
                t.position = t.position + v * dt;
            }
            if (w.sqrMagnitude > 0f)
            {
                t.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * t.rotation;
            }
        }

        // A move that would take the body's collider into a collider with no Rigidbody, toward its
        // centre (bounds against bounds), stops the body; OnCollisionEnter goes to both objects
        // when their contact begins. Bodies pass through one another.
        private bool Blocked(Vector3 move)
        {
            // Trigger colliders are not skipped here, so a trigger stops the body and gets
            // OnCollisionEnter; in Unity a trigger lets the body pass and raises OnTriggerEnter
            // instead. Only OnCollisionEnter is sent, while Unity also sends OnCollisionStay and
            // OnCollisionExit.
            Collider own = GetComponent<Collider>();
            List<Collider> met = new List<Collider>();
            if (own != null && own.enabled)
            {
                Bounds from = own.bounds;
                Bounds to = new Bounds(from.center + move, from.size);
                foreach (Collider other in Object.FindObjectsOfType<Collider>())
                {
                    if (!other.enabled || other.attachedRigidbody != null)
                    {
                        continue;
                    }
                    Bounds bounds = other.bounds;
                    if (Overlap(to, bounds) && Vector3.Dot(move, bounds.center - from.center) > 0f)
                    {
                        met.Add(other);
                    }
                }
            }
            foreach (Collider other in met)
            {
                if (!contacts.Contains(other))
                {
                    gameObject.SendMessage("OnCollisionEnter", new Collision(other), SendMessageOptions.DontRequireReceiver);
                    other.gameObject.SendMessage("OnCollisionEnter", new Collision(own), SendMessageOptions.DontRequireReceiver);
                }
            }
            contacts = met;
            if (met.Count > 0)
            {
                velocity = Vector3.zero;
            }
            return met.Count > 0;
        }

        // Touching faces do not overlap.
        private static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
        }

        private Vector3 VelocityChange(Vector3 force, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: return force * (Time.fixedDeltaTime / m);
                case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
                case ForceMode.Impulse: return force / m;
                default: return force;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // The velocity changes at once, so reading velocity right after this call already
            // shows the force; Unity applies added forces at the next physics step.
            velocity += VelocityChange(force, mode);
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity += VelocityChange(torque, mode);
        }

        // The torque about the centre of mass uses the mass as a scalar inertia.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(ray, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
        }

        // Every enabled collider on an active object in a layer of the mask, nearest first.
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            if (ray.direction.sqrMagnitude < 1e-12f)
            {
                return hits.ToArray();
            }
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled)
                {
                    continue;
                }
                if (((1 << collider.gameObject.layer) & layerMask) == 0)
                {
                    continue;
                }
                RaycastHit hit;
                if (collider.RaycastWorld(ray, maxDistance, out hit))
                {
                    hits.Add(hit);
                }
            }
            // Unity's RaycastAll returns hits in no set order; here they are sorted, and Raycast
            // relies on that to take the nearest hit as the first.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
