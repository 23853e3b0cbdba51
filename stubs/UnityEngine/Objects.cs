// Stand-in for the Unity engine's objects and frame loop (see README.md): game objects and their
// hierarchy, components, messages found by name, invokes, coroutines, Instantiate and Destroy, and
// Engine, the stand-in-only entry point through which the host plays frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public override string ToString() => name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(null, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Object o in copies.Values)
            {
                if (o is Component c)
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (f.GetValue(c) is Object value && copies.TryGetValue(value, out Object mapped))
                                f.SetValue(c, mapped);
            }
            // The clone's root is always made active here, whereas Unity keeps the original's
            // active state. So cloning an inactive prefab gives an active object here but an
            // inactive one in Unity.
            copy.activeSelf = true;
            copy.Awaken();
            return (T)copies[original];
        }

        /// <summary>
        /// Only a GameObject can be passed here, since a component fails the cast; Unity removes
        /// just that component. Removal here also sends no OnDestroy, which Unity does send.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroyAt.Add(((GameObject)obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.Objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Activation here sends only Awake, and deactivation sends nothing; Unity also sends
            // OnEnable and OnDisable.
            Awaken();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Awaken();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Matches the whole name only and returns the first active object in creation order. Unity
        /// also reads a "/" in the name as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Objects.Find(o => o.name == name && o.activeInHierarchy);

        // Awake for the scripts of this object and its children once they are active.
        internal void Awaken()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && !m.awoken)
                {
                    m.awoken = true;
                    m.Send("Awake");
                }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Awaken();
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this] = copy;
            copy.transform.parent = parent;
            Transform t = copy.transform;
            t.localPosition = transform.localPosition;
            t.localRotation = transform.localRotation;
            t.localScale = transform.localScale;
            copies[transform] = t;
            for (int i = 1; i < components.Count; i++)
            {
                Component c = components[i].Clone();
                c.gameObject = copy;
                copy.components.Add(c);
                copies[components[i]] = c;
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(t, copies);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
                if (c is T x) found.Add(x);
            foreach (Transform child in t.children)
                Collect(child, found);
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        internal Vector3 TransformPoint(Vector3 v)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, v);
            return parent == null ? p : parent.TransformPoint(p);
        }

        Vector3 InverseTransformPoint(Vector3 v)
        {
            Vector3 p = Quaternion.Inverse(localRotation) * ((parent == null ? v : parent.InverseTransformPoint(v)) - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children with the exact name match here, while Unity's Transform.Find also
        /// accepts a "/" path to deeper children.
        /// </summary>
        public Transform Find(string name) => children.Find(c => c.gameObject.name == name);

        public void Translate(Vector3 v) => Translate(v, Space.Self);
        public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : rotation * v;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Calls the message by name, private or public, as Unity does, where the script has it.
        internal void Send(string message, params object[] args)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
                methods[(type, message)] = m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
        }

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add((this, Time.time + time, methodName));

        public void StartCoroutine(IEnumerator routine)
        {
            var c = new Engine.Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
        }

        public static void print(object message) => Console.WriteLine(message);

        internal override Component Clone()
        {
            var m = (MonoBehaviour)base.Clone();
            m.awoken = m.started = false;
            return m;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    /// <summary>The stand-in's own entry point for the host: it plays frames, draws gizmos and clears the scene.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(GameObject target, float time)> destroyAt = new List<(GameObject, float)>();
        internal static readonly List<(MonoBehaviour owner, float time, string method)> invokes = new List<(MonoBehaviour, float, string)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static double fixedTime;

        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float wakeAt;
            public bool done;

            public void Step()
            {
                done = !routine.MoveNext();
                if (routine.Current is WaitForSeconds w) wakeAt = Time.time + w.seconds;
                if (routine.Current is WaitForSecondsRealtime r) wakeAt = Time.unscaledTime + r.seconds;
            }

            /// <summary>
            /// Only null, WaitForSeconds and WaitForSecondsRealtime resume a coroutine here. Any
            /// other yielded value, such as WaitForEndOfFrame, leaves it waiting forever, whereas
            /// Unity resumes it.
            /// </summary>
            public bool Due() => routine.Current == null || (routine.Current is WaitForSeconds && wakeAt <= Time.time) || (routine.Current is WaitForSecondsRealtime && wakeAt <= Time.unscaledTime);
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject o in Objects.ToArray())
                foreach (Component c in o.components.ToArray())
                    if (c is MonoBehaviour m && !o.destroyed && m.awoken && o.activeInHierarchy) yield return m;
        }

        // Start for every new script first, then the message to all that have started.
        static void SendAll(string message)
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour m in Scripts())
                    if (!m.started) { m.started = any = true; m.Send("Start"); }
            }
            foreach (MonoBehaviour m in Scripts())
                if (m.started) m.Send(message);
        }

        /// <summary>Plays one frame of the given length in real seconds.</summary>
        public static void Frame(float seconds)
        {
            Input.BeginFrame();
            float scaled = seconds * Time.timeScale;
            fixedTime += scaled;
            Time.time += scaled;
            Time.unscaledTime += seconds;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                Physics.Step();
            }
            Time.deltaTime = scaled;
            Time.unscaledDeltaTime = seconds;
            // No LateUpdate is sent after Update in these frames, unlike Unity.
            SendAll("Update");
            foreach (var i in invokes.ToArray())
                if (i.owner.gameObject.destroyed) invokes.Remove(i);
                else if (i.time <= Time.time) { invokes.Remove(i); i.owner.Send(i.method); }
            foreach (Coroutine c in coroutines.ToArray())
            {
                // Coroutines stop here only when their object is destroyed; Unity also stops them
                // when the object is deactivated.
                if (!c.owner.gameObject.destroyed && !c.done && c.Due())
                    c.Step();
                if (c.done || c.owner.gameObject.destroyed) coroutines.Remove(c);
            }
            foreach (var d in destroyAt.ToArray())
                if (d.time <= Time.time) { destroyAt.Remove(d); Remove(d.target); }
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            Objects.Remove(o);
            foreach (Transform child in o.transform.children.ToArray()) Remove(child.gameObject);
            o.transform.parent?.children.Remove(o.transform);
        }

        /// <summary>What the editor's scene view asks for: OnDrawGizmos of every active script.</summary>
        public static void DrawGizmos()
        {
            foreach (MonoBehaviour m in Scripts()) m.Send("OnDrawGizmos");
        }

        /// <summary>Clears the scene and resets Time, Input and Screen.</summary>
        public static void Reset()
        {
            Objects.Clear();
            destroyAt.Clear();
            invokes.Clear();
            coroutines.Clear();
            Physics.Reset();
            fixedTime = 0;
            Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            Screen.Reset();
        }
    }
}
