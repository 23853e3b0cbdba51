// Stand-in for the Unity engine's plain physics and camera (see README.md): velocities, trigger and
// collision messages from overlapping box bounds, raycasts and the camera's rays. No forces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        /// <summary>
        /// Step adds velocity times Time.fixedDeltaTime and nothing else, unlike Unity, where a
        /// Rigidbody also falls by gravity and is pushed by contacts.
        /// </summary>
        public Vector3 velocity;
        public Quaternion rotation => transform.rotation;
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 s = Vector3.Scale(size, scale);
                // These bounds ignore the transform's rotation, while in Unity the bounds enclose
                // the rotated box.
                return new Bounds(transform.position + Vector3.Scale(center, scale), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset() => contacts.Clear();

        static List<T> Active<T>() where T : Component
        {
            var found = new List<T>();
            foreach (GameObject o in Engine.Objects)
                if (o.activeInHierarchy)
                    foreach (Component c in o.components)
                        if (c is T t) found.Add(t);
            return found;
        }

        // One fixed step: bodies move by their velocity, then overlaps give the messages.
        internal static void Step()
        {
            foreach (Rigidbody body in Active<Rigidbody>())
                body.transform.position += body.velocity * Time.fixedDeltaTime;

            List<Collider> colliders = Active<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra != null || rb != null) && ra != rb && Overlap(a.bounds, b.bounds))
                        now.Add((a, b));
                }
            foreach (var (a, b) in contacts)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                    Both(a, b, "OnTriggerExit");
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (contacts.Contains((a, b)))
                {
                    if (trigger) Both(a, b, "OnTriggerStay");
                }
                else if (trigger) Both(a, b, "OnTriggerEnter");
                else
                {
                    // Solid pairs get only OnCollisionEnter here, while Unity also sends
                    // OnCollisionStay and OnCollisionExit.
                    Send(a, "OnCollisionEnter", new Collision { gameObject = (b.attachedRigidbody ?? (Component)b).gameObject, collider = b });
                    Send(b, "OnCollisionEnter", new Collision { gameObject = (a.attachedRigidbody ?? (Component)a).gameObject, collider = a });
                }
            }
            contacts = now;
        }

        static void Both(Collider a, Collider b, string message)
        {
            Send(a, message, b);
            Send(b, message, a);
        }

        // The message goes to the scripts of the collider's object and of its body's object.
        static void Send(Collider to, string message, object arg)
        {
            GameObject own = to.gameObject, body = to.attachedRigidbody?.gameObject;
            foreach (GameObject o in body == null || body == own ? new[] { own } : new[] { own, body })
                if (!o.destroyed && o.activeInHierarchy)
                    foreach (Component c in o.components.ToArray())
                        if (c is MonoBehaviour m) m.Send(message, arg);
        }

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (Collider c in Active<Collider>())
            {
                Bounds b = c.bounds;
                float near = 0, far = float.MaxValue;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (d[i] == 0)
                    {
                        if (o[i] < min[i] || o[i] > max[i]) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    // Only hit.collider is set, where Unity also fills in point, normal and
                    // distance; a box holding the ray's origin counts as a hit at 0, while Unity
                    // skips such colliders.
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;

        public static Camera main =>
            Engine.Objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null)?.GetComponent<Camera>();

        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);

        public Ray ScreenPointToRay(Vector3 p)
        {
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
            Vector3 v = ScreenToViewportPoint(p);
            var direction = new Vector3((2 * v.x - 1) * tan * Screen.width / Screen.height, (2 * v.y - 1) * tan, 1);
            // The ray starts at the camera itself and its direction is not normalized, while Unity
            // starts it on the near plane with a unit direction.
            return new Ray(transform.position, transform.rotation * direction);
        }
    }
}
