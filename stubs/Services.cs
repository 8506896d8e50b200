// Stand-in for the Unity engine: Time, Input, Screen, Debug, Application, Resources, SceneManager,
// yield instructions and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;

        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            timeD = 0;
            deltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    // Input as the host set it for the current frame (see Engine.SetMouse, PressKey, SetTouches).
    public static class Input
    {
        internal static Vector3 nextMouse;
        internal static bool[] nextButtons = new bool[3];
        internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        internal static StringBuilder nextString = new StringBuilder();

        static Vector3 mouse;
        static bool[] buttons = new bool[3];
        static bool[] previous = new bool[3];
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static string typed = "";

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !previous[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && previous[button]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static bool anyKeyDown
        {
            get { return keys.Count > 0 || GetMouseButtonDown(0) || GetMouseButtonDown(1) || GetMouseButtonDown(2); }
        }
        public static string inputString { get { return typed; } }
        /// <summary>
        /// touchCount is fixed at 0 and touches is always empty in this stub, unlike Unity, which
        /// reports the touches of the current frame.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        internal static void BeginFrame()
        {
            mouse = nextMouse;
            previous = buttons;
            buttons = (bool[])nextButtons.Clone();
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
            typed = nextString.ToString();
            nextString.Clear();
        }

        // Presses and touches last one frame; held buttons stay held (without a new Down).
        internal static void EndFrame()
        {
            previous = (bool[])buttons.Clone();
            keys = new HashSet<KeyCode>();
            typed = "";
        }

        internal static void Reset()
        {
            nextMouse = Vector3.zero;
            nextButtons = new bool[3];
            nextKeys = new HashSet<KeyCode>();
            nextString.Clear();
            mouse = Vector3.zero;
            buttons = new bool[3];
            previous = new bool[3];
            keys = new HashSet<KeyCode>();
            typed = "";
        }

        internal static KeyCode KeyOf(char c)
        {
            c = char.ToLowerInvariant(c);
            if ((c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == ' ') return (KeyCode)c;
            return KeyCode.None;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080, while Unity reports the current size of the window or
        /// display.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message?.ToString()); }
        /// <summary>
        /// Warnings and errors are written to the console exactly like Log, with no severity, while
        /// Unity marks them as warnings and errors.
        /// </summary>
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static bool isDebugBuild { get { return Engine.DebugBuild; } }
    }

    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public static string persistentDataPath { get { return Engine.PersistentDataPath; } }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        /// <summary>
        /// This only sets a flag and prints a line, so the program keeps running, unlike a Unity
        /// player, which quits.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Console.WriteLine("Application.Quit");
        }

        /// <summary>
        /// The URL is recorded and printed but not opened, as Unity would open it in a browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Console.WriteLine("Application.OpenURL: " + url);
        }
    }

    // Assets the host registered with Engine.RegisterResource.
    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path, null); }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<Object> all = Engine.LoadAllResources(path, typeof(T));
            var result = new T[all.Count];
            for (int i = 0; i < all.Count; i++) result[i] = (T)all[i];
            return result;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal bool done;
        internal int waitFrame;
        internal double waitTime;
        internal bool endOfFrame;

        internal Coroutine() { }
    }

    // A scene load: progress climbs to 0.9 over two frames, holds there while allowSceneActivation is false,
    // then the scene is loaded at the start of a frame and isDone becomes true with progress 1.
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The text is discarded, while Unity's attribute keeps it in its tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is discarded, while Unity's attribute keeps it in its header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are discarded, while Unity's attribute keeps them in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_Name;

        internal Scene(string name) { m_Name = name; }

        public string name { get { return m_Name ?? ""; } }
    }

    // A load happens at the start of the next Engine.Step: every object not kept with DontDestroyOnLoad is
    // destroyed, then the builder the host registered for the scene's name runs.
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Engine.activeScene; }
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestLoadAsync(sceneName); }
    }
}
