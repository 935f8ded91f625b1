// Stand-in for the game engine: the frame loop that the host drives, time, input, scenes and the
// small static services (Debug, PlayerPrefs, Cursor, Application).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // What the host calls: register and load scenes, hold keys, run frames. Every line a player
    // would see or hear goes to Lines and to Out.
    public static class Engine
    {
        public const float Step = 1f / 30f;
        public static TextWriter Out;
        public static readonly List<string> Lines = new List<string>();
        public static bool quit;
        internal static bool building;
        internal static int frameCount;
        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly Dictionary<KeyCode, int> pressedAt = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string sceneToLoad;

        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Print(string line)
        {
            Lines.Add(line);
            Out?.WriteLine(line);
        }

        // Removes every object of the current scene, builds the named one, then wakes it.
        public static void LoadScene(string scene)
        {
            foreach (GameObject go in objects) go.destroyed = true;
            foreach (Coroutine c in coroutines) c.done = true;
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            building = true;
            scenes[scene]();
            building = false;
            Print("[scene] " + scene);
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Wake(go);
        }

        public static void Hold(KeyCode key)
        {
            if (held.Add(key)) pressedAt[key] = frameCount + 1;
        }

        public static void Release(KeyCode key) => held.Remove(key);

        // Presses a key for a moment and lets it go again.
        public static void Press(KeyCode key)
        {
            Hold(key);
            Run(0.1f);
            Release(key);
            Run(0.1f);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Step) && !quit; i++) Frame();
        }

        static void Frame()
        {
            frameCount++;
            time = frameCount * (double)Step;
            Starts();
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && m.started && m.enabled && m.gameObject.activeInHierarchy) m.Call("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.lastFrame < frameCount) c.Run();
            coroutines.RemoveAll(c => c.done);
            Starts();
            foreach (Component c in components.ToArray())
                if (c is Animator a && a.enabled && a.gameObject.activeInHierarchy) a.Advance(Step);
            foreach (Object o in toDestroy.ToArray())
                if (o is GameObject go) Remove(go);
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                LoadScene(scene);
            }
        }

        static void Starts()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && m.awoken && !m.started && m.enabled && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    m.Call("Start");
                }
        }

        static void Remove(GameObject go)
        {
            Sleep(go);
            go.transform.parent = null;
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            components.RemoveAll(c => c.gameObject == go);
            foreach (Transform child in go.transform.children) Forget(child.gameObject);
        }

        // The object has just become active: its components get Awake and OnEnable, in order.
        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (go.activeInHierarchy) c.Enable();
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) c.OnDisabled();
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Sleep(child.gameObject);
        }

        internal static void RequestScene(string scene)
        {
            if (!scenes.ContainsKey(scene)) throw new ArgumentException("Scene '" + scene + "' is not in the list of scenes");
            sceneToLoad = scene;
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.Step;
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, Backspace, Tab, LeftArrow, RightArrow, UpArrow, DownArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        public static bool anyKey => Engine.held.Count > 0;
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && Engine.pressedAt[key] == Engine.frameCount;
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("[log] " + message);
        public static void LogError(object message) => Engine.Print("[error] " + message);
    }

    // Kept for the run of the program.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void Save() { }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Print("[quit]");
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loaded at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
