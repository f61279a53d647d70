// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour with coroutines and InvokeRepeating, Transform and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;
        static readonly List<(Object target, double due)> doomed = new List<(Object, double)>();

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>The active scene objects' components of this type.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object => GameObject.Active<T>().ToArray();

        public static void Destroy(Object target, float t = 0) => doomed.Add((target, Time.now + t));

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>A deep copy of the prefab and its children; references inside it point into the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Copy(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        object v = f.GetValue(c);
                        f.SetValue(pair.Value, v != null && map.TryGetValue(v, out object inside) ? inside : v);
                    }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Wake();
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            if (parent != null) copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static void DestroyDue()
        {
            foreach (var d in doomed.Where(d => d.due <= Time.now).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (target is GameObject g)
            {
                foreach (GameObject o in g.All().ToList())
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                }
                g.transform.parent?.children.Remove(g.transform);
                GameObject.roots.Remove(g);
            }
            else if (target is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loading;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Add(new Transform());
            roots.Add(this);
        }

        internal T Add<T>(T c) where T : Component
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>() => All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        /// <summary>
        /// Any tag is accepted and an unused one gives null here, unlike Unity, which throws for a
        /// tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Scene().FirstOrDefault(g => g.tag == tag);

        public static GameObject Find(string name) => Scene().FirstOrDefault(g => g.name == name);

        /// <summary>Host: takes this object out of the scene, as a prefab asset that is not updated, found or hit.</summary>
        public GameObject MakePrefab()
        {
            roots.Remove(this);
            return this;
        }

        internal IEnumerable<GameObject> All() => new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.All()));

        /// <summary>The active objects of the scene, roots first.</summary>
        internal static IEnumerable<GameObject> Scene() => roots.ToList().SelectMany(r => r.All()).Where(g => g.activeInHierarchy);

        internal static IEnumerable<T> Active<T>() => Scene().SelectMany(g => g.components.OfType<T>()).ToList();

        bool InScene()
        {
            Transform t = transform;
            while (t.parent != null) t = t.parent;
            return roots.Contains(t.gameObject);
        }

        /// <summary>Awake, once, for each behaviour of this object and its children once they are active in the scene.</summary>
        internal void Wake()
        {
            if (loading || destroyed || !activeInHierarchy || !InScene()) return;
            // Only Awake is sent on activation; Unity also sends OnEnable here, and OnDisable on
            // deactivation, neither of which this stub calls.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                b.Send("Awake");
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Wake();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<Coroutine> coroutines = new List<Coroutine>();
        readonly List<Repeat> repeats = new List<Repeat>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Repeat
        {
            public MethodInfo method;
            public double next;
            public float rate;
        }

        /// <summary>Calls the method of that name, private too, if the script has one.</summary>
        internal void Send(string method, params object[] args)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(routine);
            if (c.Step()) coroutines.Add(c);
            return c;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            repeats.Add(new Repeat { method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), next = Time.now + time, rate = repeatRate });

        internal void RunScheduled()
        {
            // Coroutines of an inactive object are skipped and resume when it is active again,
            // whereas Unity stops them for good when the GameObject is deactivated.
            foreach (Coroutine c in coroutines.ToList())
                if (!destroyed && !c.Step()) coroutines.Remove(c);
            foreach (Repeat r in repeats.ToList())
                if (!destroyed && Time.now >= r.next)
                {
                    r.next += r.rate;
                    r.method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
        }
    }

    public sealed class Coroutine
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        double resumeAt;
        int frame = -1;

        internal Coroutine(IEnumerator routine) => stack.Push(routine);

        /// <summary>Runs to the next yield, once a frame; false when the routine has ended.</summary>
        internal bool Step()
        {
            if (Time.now < resumeAt || frame == Time.frameCount) return true;
            frame = Time.frameCount;
            while (stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                if (!e.MoveNext()) stack.Pop();
                else if (e.Current is IEnumerator inner) stack.Push(inner);
                else
                {
                    if (e.Current is WaitForSeconds w) resumeAt = Time.now + w.seconds;
                    return true;
                }
            }
            return false;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>Host: sets the parent, keeping the local position.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                if (_parent == null) GameObject.roots.Remove(gameObject);
                else _parent.children.Remove(this);
                _parent = value;
                if (value == null) GameObject.roots.Add(gameObject);
                else value.children.Add(this);
            }
        }

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        /// <summary>The world position follows the parent's position and scale.</summary>
        public Vector3 position
        {
            // Parent rotation is ignored and children do not inherit rotation, whereas Unity's
            // world position and rotation follow the parent's rotation too.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) localPosition = value;
                else
                {
                    Vector3 s = parent.lossyScale, d = value - parent.position;
                    localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
                }
            }
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Creates the object without calling Awake or OnEnable, which Unity calls on a new
        /// ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}
