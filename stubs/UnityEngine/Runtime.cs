// Stand-in for Unity's runtime services (UnityEngine.CoreModule, InputLegacyModule): Time, Input,
// Screen, PlayerPrefs (kept in memory for the run), Application, QualitySettings, Debug, Physics,
// RenderSettings, Resources (blank placeholders named by their path) and SystemInfo. EngineHost
// sets what the device and the player loop would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public enum KeyCode { UpArrow = 273, DownArrow = 274 }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }

        /// <summary>True in the frame that the button went down.</summary>
        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1080 by 1920 here, unlike Unity, which reports the device's screen.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Recorded in EngineHost.QuitCalled; the run goes on.</summary>
        public static void Quit() { EngineHost.QuitCalled = true; }

        /// <summary>
        /// Only records the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.OpenedUrls.Add(url); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Add(message); }
        /// <summary>
        /// Goes into the same log as Log with no error mark, unlike Unity, which flags it as an
        /// error.
        /// </summary>
        public static void LogError(object message) { Add(message); }

        static void Add(object message)
        {
            if (EngineHost.Log.Count >= 1000) EngineHost.Log.RemoveAt(0);
            EngineHost.Log.Add(message == null ? "Null" : message.ToString());
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>An asset without a type: under Sounds/ a clip, else a prefab.</summary>
        public static Object Load(string path)
        {
            return Load(path, path.StartsWith("Sounds/") ? typeof(AudioClip) : typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>Missing art: a blank placeholder of the asked type, named by its path, the same one each time.</summary>
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (!assets.TryGetValue(key, out Object asset))
            {
                asset = type == typeof(GameObject) ? new GameObject(path, false) : (Object)Activator.CreateInstance(type, true);
                asset.name = path;
                assets[key] = asset;
            }
            return asset;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A new random value each run, unlike Unity, which keeps one per device.
        /// </summary>
        public static string deviceUniqueIdentifier { get; } = Guid.NewGuid().ToString("N");
    }
}
