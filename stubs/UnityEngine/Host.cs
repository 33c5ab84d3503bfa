// Stand-in for the Unity engine's player loop and services (not Unity): time, input, scene loading,
// saved preferences, and the host's part that runs the frames, which only the example and the tests call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<Exception> Errors = new List<Exception>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static (int index, AsyncOperation operation)? pendingLoad;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static float fixedTime;

        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);

        public static void Press(KeyCode key) => Input.Press(key);
        public static void Release(KeyCode key) => Input.held.Remove(key);

        public static void Mouse(Vector3 position, bool held)
        {
            Input.mousePosition = position;
            Input.mouseHeld = held;
        }

        /// <summary>
        /// One frame: Start, fixed steps with physics, Update, Invokes and coroutines, then the
        /// end-of-frame destroys and scene loads.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.unscaledDeltaTime = deltaTime;
            float scaled = deltaTime * Time.timeScale;
            Time.time += scaled;
            Input.BeginFrame();
            foreach (var behaviour in FindAll<MonoBehaviour>())
            {
                if (behaviour.onEnabled && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Message("Start");
                }
            }
            for (fixedTime += scaled; fixedTime >= Time.fixedDeltaTime - 1e-6f; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Run("FixedUpdate");
                Physics();
            }
            Time.deltaTime = scaled;
            // Unlike Unity, no LateUpdate or OnGUI is ever sent after Update.
            Run("Update");
            // Coroutines of an object that goes inactive wait here and resume once it is active
            // again, whereas Unity stops them.
            foreach (var behaviour in FindAll<MonoBehaviour>())
            {
                behaviour.RunTimers();
            }
            EndOfFrame();
            Input.down.Clear();
        }

        static void Run(string message)
        {
            foreach (var behaviour in FindAll<MonoBehaviour>())
            {
                if (behaviour.onEnabled && behaviour.started)
                {
                    behaviour.Message(message);
                }
            }
        }

        /// <summary>Moves each body by its velocity, then sends trigger messages where colliders start or stop overlapping.</summary>
        static void Physics()
        {
            foreach (var body in FindAll<Rigidbody>())
            {
                // Gravity is never applied here, whatever useGravity says. Also, angularVelocity
                // never turns a body and bodies never collide, unlike in Unity's physics.
                body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            var colliders = FindAll<Collider>().FindAll(c => c.enabled);
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders)
            {
                foreach (var b in colliders)
                {
                    // Any two enabled colliders on different objects that overlap raise triggers
                    // here. Unity needs one of them to be a trigger and a Rigidbody on one side.
                    if (a.id < b.id && a.gameObject != b.gameObject &&
                        Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in now)
            {
                if (!touching.Contains(pair))
                {
                    Touch(pair, "OnTriggerEnter");
                }
            }
            foreach (var pair in touching)
            {
                if (!now.Contains(pair))
                {
                    Touch(pair, "OnTriggerExit");
                }
            }
            touching = now;
        }

        static void Touch((Collider a, Collider b) pair, string message)
        {
            pair.a.gameObject.SendMessage(message, pair.b);
            pair.b.gameObject.SendMessage(message, pair.a);
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            if (pendingLoad is (int index, AsyncOperation operation))
            {
                pendingLoad = null;
                foreach (var root in GameObject.roots.ToArray())
                {
                    if (!root.kept)
                    {
                        DestroyNow(root);
                    }
                }
                Application.loadedLevel = index;
                Application.loadedLevelName = scenes[index].name;
                scenes[index].build();
                operation.isDone = true;
            }
        }

        internal static AsyncOperation Load(int index)
        {
            var operation = new AsyncOperation();
            pendingLoad = (index, operation);
            return operation;
        }

        internal static int SceneIndex(string name)
        {
            foreach (var scene in scenes)
            {
                if (scene.Value.name == name)
                {
                    return scene.Key;
                }
            }
            // Unity logs an error for an unknown scene name instead of throwing.
            throw new ArgumentException("No scene is registered as " + name);
        }

        /// <summary>Sends OnDisable and OnDestroy, then takes the object or component out of play.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                var gone = new List<GameObject>(go.Subtree());
                foreach (var g in gone)
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
                go.Refresh();
                foreach (var g in gone)
                {
                    foreach (var component in g.components.ToArray())
                    {
                        if (component is Behaviour behaviour && behaviour.awake)
                        {
                            behaviour.Message("OnDestroy");
                        }
                    }
                }
                if (go.transform.parentField is null)
                {
                    GameObject.roots.Remove(go);
                }
                else
                {
                    go.transform.parentField.children.Remove(go.transform);
                }
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                if (component is Behaviour behaviour)
                {
                    behaviour.Sync();
                    if (behaviour.awake)
                    {
                        behaviour.Message("OnDestroy");
                    }
                }
                component.gameObject.components.Remove(component);
            }
        }

        /// <summary>The components of type T on the objects that are active in the hierarchy.</summary>
        public static List<T> FindAll<T>() where T : Component
        {
            var found = new List<T>();
            foreach (var root in GameObject.roots.ToArray())
            {
                Collect(root, found);
            }
            return found;
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            if (!go.live)
            {
                return;
            }
            foreach (var component in go.components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            foreach (var child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        /// <summary>Prints an exception from a script with its stack; the frame goes on.</summary>
        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine(e);
        }

        /// <summary>Destroys every object and forgets scenes, time, input and errors.</summary>
        public static void Reset()
        {
            foreach (var root in GameObject.roots.ToArray())
            {
                DestroyNow(root);
            }
            destroyQueue.Clear();
            scenes.Clear();
            pendingLoad = null;
            touching.Clear();
            fixedTime = 0;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.down.Clear();
            Mouse(Vector3.zero, false);
            Cursor.visible = true;
            Application.isPlaying = true;
            Errors.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// There are only six keys here, numbered from 0, unlike Unity's KeyCode, which names every
        /// key and gives each its own number.
        /// </summary>
        K,
        L,
        O,
        P,
        Q,
        W,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static bool mouseHeld;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>True only in the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// Only the left button (0) ever reads as held here, while Unity also reports buttons 1 and
        /// 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        internal static void Press(KeyCode key)
        {
            if (held.Add(key))
            {
                pressed.Add(key);
            }
        }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Screen
    {
        /// <summary>
        /// Both are settable here and stay 1920 by 1080 until set; in Unity they are read-only and
        /// follow the window.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AsyncOperation
    {
        /// <summary>
        /// Unity's AsyncOperation also has progress and allowSceneActivation, but only isDone
        /// exists here.
        /// </summary>
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static bool isPlaying { get; internal set; } = true;

        /// <summary>The scene is built at the end of this frame, once the objects not kept are destroyed.</summary>
        public static void LoadLevel(string name) => Host.Load(Host.SceneIndex(name));

        public static AsyncOperation LoadLevelAsync(int index) => Host.Load(index);

        public static void Quit() => isPlaying = false;
    }

    /// <summary>Keeps its values in a small file of key=value lines, so they outlive a restart.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Each SetFloat rewrites this file at once and each GetFloat reads it again. Unity keeps
        /// preferences per platform, such as in the registry on Windows, and writes them on Save or
        /// quit.
        /// </summary>
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, float> Read()
        {
            var values = new Dictionary<string, float>();
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    int split = line.IndexOf('=');
                    values[line.Substring(0, split)] = float.Parse(line.Substring(split + 1), CultureInfo.InvariantCulture);
                }
            }
            return values;
        }

        public static float GetFloat(string key, float defaultValue) => Read().TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetFloat(string key, float value)
        {
            var values = Read();
            values[key] = value;
            var lines = new List<string>();
            foreach (var pair in values)
            {
                lines.Add(pair.Key + "=" + pair.Value.ToString("R", CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(path, lines);
        }
    }
}
