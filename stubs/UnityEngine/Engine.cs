// Stand-in of the Unity engine (not Unity's code): the frame loop, time, coroutines, scenes,
// application, input, saved settings and resources. Host is the stand-in's own hook for the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>What the host program drives: scene builders, frames, input. Not part of Unity.</summary>
    public static class Host
    {
        public const float FrameTime = 0.02f;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static void RegisterScene(int buildIndex, Action build) => Engine.builders[buildIndex] = build;
        /// <summary>Loads a scene at once, as the player does at start.</summary>
        public static void LoadScene(int buildIndex) => Engine.Load(buildIndex);
        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(); }
        /// <summary>Steps frames for the given seconds of real (unscaled) time.</summary>
        public static void Run(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-4));
        /// <summary>Steps frames until the condition holds or the seconds run out; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds; t += FrameTime) { if (condition()) return true; Engine.Frame(); }
            return condition();
        }
        public static bool QuitRequested { get => Engine.quit; set => Engine.quit = value; }
        public static Vector3 MousePosition { get => Engine.mouse; set => Engine.mouse = value; }
        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) => Engine.keys.Add(key);
        public static float UnscaledTime => Engine.unscaledTime;
    }

    internal static class Engine
    {
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static float time, deltaTime, unscaledTime, timeScale = 1;
        internal static int frame, loadedLevel = -1;
        static int? pendingScene;
        internal static AsyncOperation pendingAsync;
        static bool building;
        internal static bool quit;
        internal static Vector3 mouse;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysThisFrame = new HashSet<KeyCode>();

        internal static void Report(Exception e)
        {
            Host.Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        internal static void Load(int index)
        {
            foreach (var g in objects.ToList()) Kill(g);
            objects.Clear(); coroutines.Clear(); doomed.Clear();
            Physics2D.contacts.Clear();
            pendingScene = null; pendingAsync = null;
            loadedLevel = index;
            building = true;
            // Objects made while the builder runs get no Awake until it returns, and then each
            // active object is woken, parents first; Unity sends Awake as it loads or creates each
            // object.
            try { builders[index](); }
            finally { building = false; }
            foreach (var g in ActiveObjects()) Activated(g, false);
        }

        /// <summary>Counts changes to which objects are active, so the list below is made again only after one.</summary>
        internal static int version;
        static int listed = -1;
        static List<GameObject> active = new List<GameObject>();

        /// <summary>Every object active in the hierarchy, parents before children.</summary>
        internal static List<GameObject> ActiveObjects()
        {
            if (listed == version) return active;
            active = new List<GameObject>();
            var stack = new Stack<Transform>(objects.Where(g => !g.destroyed && g.transform.parent is null && g.activeSelf).Select(g => g.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                active.Add(t.gameObject);
                for (int i = t.children.Count - 1; i >= 0; i--) if (t.children[i].gameObject.activeSelf) stack.Push(t.children[i]);
            }
            listed = version;
            return active;
        }

        static IEnumerable<T> Active<T>() => ActiveObjects().SelectMany(g => g.components.OfType<T>()).ToList();

        internal static void Activated(GameObject g, bool subtree = true)
        {
            version++;
            if (building) return;
            foreach (var t in subtree ? g.transform.SelfAndDescendants().Where(t => t.gameObject.activeInHierarchy) : new[] { g.transform })
                foreach (var c in t.gameObject.components.ToList())
                {
                    // Activation here sends Awake but no OnEnable, while Unity also calls OnEnable
                    // on enabled behaviours when their object becomes active.
                    Awake(c);
                    if (c is ParticleSystem p && p.playOnAwake) p.Play();
                }
        }

        /// <summary>What goes inactive stops its coroutines, and its 2D bodies come back at rest.</summary>
        internal static void Deactivated(GameObject g)
        {
            version++;
            var gone = new HashSet<GameObject>(g.transform.SelfAndDescendants().Select(t => t.gameObject));
            foreach (var c in coroutines) if (gone.Contains(c.owner.gameObject)) c.done = true;
            foreach (var body in gone.SelectMany(o => o.components.OfType<Rigidbody2D>())) body.velocity = Vector2.zero;
        }

        internal static void Awake(Component c)
        {
            if (building || !(c is MonoBehaviour m) || m.awoken) return;
            m.awoken = true;
            m.Send("Awake");
        }

        internal static void Resume(Coroutine c)
        {
            c.wait = null;
            c.lastFrame = frame;
            try
            {
                if (c.done || !c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Report(e); return; }
            if (c.routine.Current is WaitForSeconds w)
            {
                float until = time + w.seconds;
                c.wait = () => time >= until;
            }
        }

        internal static void Frame()
        {
            frame++;
            keysThisFrame = keys; keys = new HashSet<KeyCode>();
            unscaledTime += Host.FrameTime;
            deltaTime = Host.FrameTime * timeScale;
            time += deltaTime;
            foreach (var b in Active<MonoBehaviour>())
                if (b.isActiveAndEnabled && !b.started) { b.started = true; b.Send("Start"); }
            if (timeScale > 0)
            {
                // Every frame here lasts a fixed 0.02 s, and FixedUpdate plus one physics step run
                // exactly once per frame while timeScale is above 0. Unity's frames vary in
                // length, and it may run FixedUpdate zero or several times in one frame.
                foreach (var b in Active<MonoBehaviour>()) if (b.isActiveAndEnabled && b.started) b.Send("FixedUpdate");
                Physics2D.Simulate(deltaTime);
            }
            foreach (var b in Active<MonoBehaviour>()) if (b.isActiveAndEnabled && b.started) b.Send("Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.done || c.lastFrame == frame) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.wait == null || c.wait()) Resume(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var a in Active<Animator>()) a.Advance();
            foreach (var p in Active<ParticleSystem>()) p.Advance(deltaTime);
            EndOfFrame();
        }

        internal static void DestroyLater(Object obj, float delay) => doomed.Add((obj, time + delay));

        static void EndOfFrame()
        {
            var now = doomed.Where(d => d.at <= time).ToList();
            doomed.RemoveAll(d => d.at <= time);
            foreach (var (obj, _) in now)
            {
                if (obj is GameObject g) Kill(g);
                else if (obj is Component c && !(c is Transform))
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    version++;
                    coroutines.ForEach(r => r.done |= r.owner == c);
                }
            }
            if (now.Count > 0) objects.RemoveAll(g => g.destroyed);
            if (pendingAsync != null && pendingAsync.allowSceneActivation) pendingScene = pendingAsync.scene;
            if (pendingScene is int s) Load(s);
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            version++;
            g.transform.parent?.children.Remove(g.transform);
            foreach (var t in g.transform.SelfAndDescendants().ToList())
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
            }
            coroutines.ForEach(r => r.done |= r.owner.destroyed);
        }

        internal static void LoadLater(int index) => pendingScene = index;
    }

    public static class Time
    {
        public static float time => Engine.time;
        public static float deltaTime => Engine.deltaTime;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    public class AsyncOperation
    {
        internal int scene;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag for the host to read through QuitRequested, while Unity's Quit ends the
        /// player.
        /// </summary>
        public static void Quit() => Engine.quit = true;
        public static void LoadLevel(int index) => Engine.LoadLater(index);
        public static int loadedLevel => Engine.loadedLevel;
        /// <summary>The scene opens at the end of the first frame in which allowSceneActivation is true.</summary>
        public static AsyncOperation LoadLevelAsync(int index) => Engine.pendingAsync = new AsyncOperation { scene = index };
    }

    /// <summary>
    /// Only two key codes exist here, and Escape is 1, while Unity's KeyCode.Escape is 27.
    /// </summary>
    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        public static bool GetKeyDown(KeyCode key) => Engine.keysThisFrame.Contains(key);
    }

    /// <summary>Saved settings, kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.json beside the program; null when there is none.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene opens at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadLater(sceneBuildIndex);
    }
}
