// Stand-in for Unity's static services (UnityEngine: Time, Input, KeyCode, Application, Screen, PlayerPrefs,
// Debug). Unity is the host and is not rebuilt: these hold what the host's loop sets and what the scripts ask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get { return scale; } set { scale = value; } }
    }

    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, Alpha0 = 48, Alpha7 = 55,
        A = 97, C = 99, D = 100, S = 115, W = 119, X = 120,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public static class Input
    {
        // the host's presses (true) and releases (false), in the order it fed them
        internal static readonly List<KeyValuePair<KeyCode, bool>> pending = new List<KeyValuePair<KeyCode, bool>>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static Vector3 mouse;

        internal static void NextFrame()
        {
            down.Clear(); up.Clear();
            foreach (KeyValuePair<KeyCode, bool> e in pending)
            {
                if (e.Value && held.Add(e.Key)) down.Add(e.Key);
                if (!e.Value && held.Remove(e.Key)) up.Add(e.Key);
            }
            pending.Clear();
        }

        internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); pending.Clear(); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static Vector3 mousePosition { get { return mouse; } }

        public static float GetAxisRaw(string axis)
        {
            if (axis == "Horizontal") return Pair(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
            if (axis == "Vertical") return Pair(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
            throw new ArgumentException("Input Axis " + axis + " is not setup.");
        }
        /// <summary>
        /// Returns the raw -1, 0 or 1 at once, whereas Unity's GetAxis eases toward it over frames.
        /// </summary>
        public static float GetAxis(string axis) { return GetAxisRaw(axis); }

        static float Pair(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
        {
            float v = 0;
            if (held.Contains(plus) || held.Contains(plus2)) v += 1;
            if (held.Contains(minus) || held.Contains(minus2)) v -= 1;
            return v;
        }
    }

    public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

    public static class Application
    {
        internal static string levelName = "";
        public static bool quitRequested { get; private set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string loadedLevelName { get { return levelName; } }
        public static int loadedLevel { get { return Host.LevelIndex(levelName); } }
        public static void LoadLevel(string name) { Host.LoadLevel(name); }
        public static void LoadLevel(int index) { Host.LoadLevel(Host.LevelName(index)); }
        public static void Quit() { quitRequested = true; }
    }

    public enum ScreenOrientation { AutoRotation = 5 }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static ScreenOrientation orientation { get; set; }
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and only ints are kept; Unity writes PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
