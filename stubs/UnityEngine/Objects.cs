// Stand-in for the Unity engine's object model (not Unity): objects, game objects, components and
// behaviours, with the hierarchy, cloning and the messages that Unity sends to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Missing(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Missing(a) ? Missing(b) : !Missing(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Missing(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Clone(original, t => { t.position = position; t.rotation = rotation; });

        /// <summary>
        /// Copies the whole hierarchy with its components and their public fields; references into
        /// the copied hierarchy point at the copies. The copy is active when the original is itself.
        /// </summary>
        static T Clone<T>(T original, Action<Transform> place) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Behaviour behaviour)
                {
                    ((Behaviour)pair.Value).enabledField = behaviour.enabledField;
                }
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    // Only public fields are copied, and by reference, except arrays of engine
                    // objects. Private fields, even those marked SerializeField, keep what the
                    // constructor gave them, and lists and other arrays end up shared by original
                    // and copy. Unity copies serialized private fields too and gives the copy its
                    // own arrays and lists.
                    foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                    }
                }
            }
            place?.Invoke(copy.transform);
            GameObject.roots.Add(copy);
            copy.Refresh();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name, unlike Unity, which appends (Clone) to an
            // instantiated object's name.
            var copy = new GameObject(source.name, null) { tag = source.tag, activeSelfField = source.activeSelfField };
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.parentField = parent;
            parent?.children.Add(to);
            map[source] = copy;
            map[from] = to;
            foreach (var component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in from.children)
            {
                CloneTree(child.gameObject, to, map);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var copy) ? copy : o;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copies = (Array)array.Clone();
                for (int i = 0; i < copies.Length; i++)
                {
                    copies.SetValue(Remap(copies.GetValue(i), map), i);
                }
                return copies;
            }
            return value;
        }

        public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);

        public static void DestroyImmediate(Object obj) => Host.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target) =>
            (target as GameObject ?? ((Component)target).gameObject).kept = true;

        public static T FindObjectOfType<T>() where T : Component
        {
            var found = Host.FindAll<T>();
            return found.Count > 0 ? found[0] : null;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, live, kept;

        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when a tag is not defined in its
        /// tag list.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object") : this(name, null)
        {
            roots.Add(this);
            live = true;
        }

        internal GameObject(string name, object unregistered)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy =>
            !destroyed && activeSelfField && (transform.parentField is null || transform.parentField.gameObject.activeInHierarchy);

        public bool active { get => activeSelf; set => SetActive(value); }

        public void SetActive(bool value)
        {
            activeSelfField = value;
            Refresh();
        }

        /// <summary>Sends Awake, OnEnable and OnDisable where being active in the hierarchy changed.</summary>
        internal void Refresh()
        {
            bool now = activeInHierarchy;
            if (now != live)
            {
                live = now;
                foreach (var component in components.ToArray())
                {
                    (component as Behaviour)?.Sync();
                }
            }
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.Refresh();
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
            {
                foreach (var go in child.gameObject.Subtree())
                {
                    yield return go;
                }
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Searches this object, then its children that are active.</summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (var child in transform.children)
            {
                if (found is null && child.gameObject.activeInHierarchy)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            (component as Behaviour)?.Sync();
            return component;
        }

        /// <summary>Calls the method of that name on every script of this active object, with or without the value.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!live)
            {
                return;
            }
            // Nothing is reported here when no script has the method, whereas Unity's default
            // options log an error for a message with no receiver.
            foreach (var component in components.ToArray())
            {
                (component as MonoBehaviour)?.Message(methodName, value);
            }
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (var t = transform; t is not null; t = t.parentField)
            {
                t.gameObject.SendMessage(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true, awake, onEnabled;

        public bool enabled
        {
            get => enabledField;
            set
            {
                enabledField = value;
                Sync();
            }
        }

        internal void Sync()
        {
            if (gameObject.live && !awake)
            {
                awake = true;
                Message("Awake");
            }
            bool on = gameObject.live && enabledField && !destroyed;
            if (on != onEnabled)
            {
                onEnabled = on;
                Message(on ? "OnEnable" : "OnDisable");
            }
        }

        internal virtual void Message(string method, object value = null)
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool started;
        readonly List<Timer> invokes = new List<Timer>();
        readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        class Timer
        {
            public string name;
            public float due, repeat = -1;
        }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) =>
            invokes.Add(new Timer { name = methodName, due = Time.time + time });

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Timer { name = methodName, due = Time.time + time, repeat = repeatRate });

        public void CancelInvoke() => invokes.Clear();

        public void CancelInvoke(string methodName) => invokes.RemoveAll(t => t.name == methodName);

        /// <summary>Runs the routine to its first yield now; it goes on each frame once what it yielded is done.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (Advance(routine))
            {
                coroutines.Add(routine);
            }
        }

        bool Advance(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Host.Report(e);
                return false;
            }
        }

        internal void RunTimers()
        {
            foreach (var timer in invokes.ToArray())
            {
                if (!invokes.Contains(timer) || Time.time < timer.due)
                {
                    continue;
                }
                if (timer.repeat < 0)
                {
                    invokes.Remove(timer);
                }
                else
                {
                    timer.due += timer.repeat;
                }
                Message(timer.name);
            }
            foreach (var routine in coroutines.ToArray())
            {
                // Only an unfinished AsyncOperation holds a coroutine back; any other yielded
                // value lets it go on at the next frame, so a timed wait never delays it as it
                // would in Unity.
                if (!(routine.Current is AsyncOperation operation && !operation.isDone) && !Advance(routine))
                {
                    coroutines.Remove(routine);
                }
            }
        }

        /// <summary>Finds the method by name, private ones and those of base classes included.</summary>
        internal override void Message(string method, object value = null)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var found))
            {
                for (var type = GetType(); found is null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == method && m.GetParameters().Length <= 1)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            try
            {
                found?.Invoke(this, found.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Host.Report(e.InnerException);
            }
        }
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent scale is ignored here. A child at local (1, 0, 0) under a parent at the
            // origin with scale 2 is at (1, 0, 0) here, while Unity puts it at (2, 0, 0).
            get => parentField is null ? localPosition : parentField.position + parentField.rotation * localPosition;
            set => localPosition = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position);
        }

        public Quaternion rotation
        {
            get => parentField is null ? localRotation : parentField.rotation * localRotation;
            set => localRotation = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        /// <summary>
        /// eulerAngles, forward and up are read-only here, while Unity lets scripts set all three.
        /// </summary>
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentField;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (parentField is null)
                {
                    GameObject.roots.Remove(gameObject);
                }
                else
                {
                    parentField.children.Remove(this);
                }
                parentField = value;
                if (value is null)
                {
                    GameObject.roots.Add(gameObject);
                }
                else
                {
                    value.children.Add(this);
                }
                // localScale is left as it was, unlike Unity, which changes it so that the world
                // scale stays the same.
                position = worldPosition;
                rotation = worldRotation;
                gameObject.Refresh();
            }
        }

        /// <summary>Finds a child by a path such as "a/b", inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (var part in path.Split('/'))
            {
                found = found.children.Find(child => child.name == part);
                if (found is null)
                {
                    return null;
                }
            }
            return found;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }
}
