// Stand-in for the Unity engine (UnityEngine): the frame loop and scene loading (EngineHost), Time, Application, Screen, Input, Debug, GUILayout, enums and attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // What the host (example, tests) drives; the game's code never calls it.
    public static class EngineHost
    {
        public static float FrameTime = 1f / 30f;
        public static Action<string> Output = Console.WriteLine;
        public static string PlayerPrefsPath = "PlayerPrefs.txt";
        public static SystemLanguage SystemLanguage = SystemLanguage.English;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<string> gui = new List<string>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Vector2? touch;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool building;
        internal static int frameCount;
        internal static float clock;

        public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.IsAsset).ToArray();
        public static string GuiText => string.Join("\n", gui);

        public static void Reset()
        {
            // Ends the last run as quitting would: OnApplicationQuit, then every object destroyed.
            Quit();
            foreach (var g in objects.ToArray()) if (g.transform.parent == null && !g.IsAsset) Kill(g);
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); routines.Clear(); destroyQueue.Clear(); scenes.Clear(); gui.Clear(); keys.Clear();
            touch = null;
            Input.Clear();
            building = false;
            frameCount = 0; clock = 0;
            Time.time = 0; Time.timeScale = 1;
            Application.loadedLevel = -1; Application.loadedLevelName = ""; Application.isLoadingLevel = false;
            SetScreen(1280, 720);
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void Touch(float x, float y) => touch = new Vector2(x, y);
        public static void KeyDown(KeyCode key) => keys.Add(key);

        public static GameObject CreatePrefab(string name) => new GameObject(name) { asset = true };

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Frame()
        {
            frameCount++;
            clock += FrameTime;
            Time.time += Time.deltaTime;
            Input.Set(touch, keys);
            touch = null; keys.Clear();
            foreach (var b in Behaviours()) if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // per frame to keep pace with its fixed timestep.
            Pass("FixedUpdate");
            Pass("Update");
            Resume(false);
            Pass("LateUpdate");
            gui.Clear();
            Pass("OnGUI");
            Resume(true);
            var doomed = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var o in doomed) Kill(o);
            Input.Clear();
        }

        static MonoBehaviour[] Behaviours() => components.OfType<MonoBehaviour>().ToArray();
        static void Pass(string message) { foreach (var b in Behaviours()) if (b.live && b.started) Send(b, message); }

        // Sends OnApplicationQuit to every live behaviour.
        public static void Quit() { foreach (var b in Behaviours()) if (b.live) Send(b, "OnApplicationQuit"); }

        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            if (!methods.TryGetValue((target.GetType(), message), out MethodInfo m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = target.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(flags).FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= args.Length);
                methods[(target.GetType(), message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Step(Coroutine r)
        {
            bool more;
            try { more = !r.dead && r.owner && r.body.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more) { r.dead = true; routines.Remove(r); return; }
            r.atEnd = r.body.Current is WaitForEndOfFrame;
            r.frame = r.atEnd ? frameCount : frameCount + 1;
        }

        static void Resume(bool atEnd) { foreach (var r in routines.ToArray()) if (r.atEnd == atEnd && r.frame <= frameCount && !r.dead) Step(r); }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (var r in routines) if (r.owner == owner) r.dead = true;
            routines.RemoveAll(r => r.dead);
        }

        // Destroys now: OnDisable then OnDestroy for a component, or for the whole subtree of a GameObject.
        internal static void Kill(Object o)
        {
            if (!o || o is Transform) return;
            var doomedObjects = o is GameObject g ? g.Tree().ToArray() : new GameObject[0];
            var doomed = o is Component c ? new[] { c } : doomedObjects.SelectMany(x => x.components).ToArray();
            var scripts = doomed.OfType<MonoBehaviour>().ToArray();
            foreach (var b in scripts) if (b.live) { b.live = false; Send(b, "OnDisable"); }
            foreach (var b in scripts) if (b.awoken) Send(b, "OnDestroy");
            foreach (var x in doomed) { x.destroyed = true; x.gameObject.components.Remove(x); }
            foreach (var x in doomedObjects) x.destroyed = true;
            foreach (var b in scripts) StopRoutines(b);
            if (o is GameObject root) root.transform.Link(null);
            if (!(o is Component || o is GameObject)) o.destroyed = true;
            components.RemoveAll(x => x.destroyed);
            objects.RemoveAll(x => x.destroyed);
        }

        internal static void Load(int index)
        {
            Application.isLoadingLevel = true;
            foreach (var g in objects.ToArray()) if (g.transform.parent == null && !g.kept && !g.IsAsset) Kill(g);
            building = true;
            try { scenes[index].build(); }
            catch (Exception e) { Debug.LogError(e); }
            finally { building = false; }
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            foreach (var c in components.ToArray()) c.Sync();
            Application.isLoadingLevel = false;
            foreach (var b in Behaviours()) if (b && b.awoken && b.gameObject.activeInHierarchy) Send(b, "OnLevelWasLoaded", index);
        }

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
        internal static void Label(string text) => gui.Add(text);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of EngineHost.FrameTime scaled by timeScale, where Unity measures how long
        /// the last frame really took.
        /// </summary>
        public static float deltaTime => EngineHost.FrameTime * timeScale;
        public static float unscaledDeltaTime => EngineHost.FrameTime;
        public static float fixedDeltaTime => EngineHost.FrameTime;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Application
    {
        /// <summary>
        /// Fixed answers: always playing, never the editor and always Android, whatever machine
        /// runs this, while Unity reports the actual state and platform.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static SystemLanguage systemLanguage => EngineHost.SystemLanguage;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isLoadingLevel { get; internal set; }

        public static void LoadLevel(string name)
        {
            int index = EngineHost.SceneIndex(name);
            if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            else EngineHost.Load(index);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static bool mouseDown;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void Set(Vector2? touch, IEnumerable<KeyCode> keys)
        {
            down.UnionWith(keys);
            if (touch == null) return;
            // A tap is one touch already in the Ended phase, plus a left mouse press, all within a
            // single frame, unlike a Unity device, where a touch passes through Began on an
            // earlier frame.
            touches = new[] { new Touch { position = touch.Value, phase = TouchPhase.Ended } };
            mouseDown = true;
            mousePosition = touch.Value;
        }

        internal static void Clear() { touches = new Touch[0]; down.Clear(); mouseDown = false; }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Output(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => EngineHost.Output("Warning: " + (message ?? "Null"));
        public static void LogError(object message) => EngineHost.Output("Error: " + (message ?? "Null"));
    }

    [Serializable]
    public class GUIStyle { }

    public static class GUILayout
    {
        /// <summary>
        /// Draws nothing and ignores the style; the text is only recorded for EngineHost.GuiText.
        /// </summary>
        public static void Label(string text, GUIStyle style) => EngineHost.Label(text);
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public sealed class DisallowMultipleComponent : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
}
