// Stand-in for Unity's engine services: Time, Input, Screen, PlayerPrefs (kept in memory; the host
// loads and writes the file), scene loading, Application, Resources and Debug (the console).
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static int frameCount;
        /// <summary>
        /// Unlike Unity, where the frame time varies, this is always 0.02 seconds times timeScale,
        /// in Update and FixedUpdate alike.
        /// </summary>
        public static float deltaTime { get { return Host.FrameSeconds * timeScale; } }
        public static float unscaledDeltaTime { get { return Host.FrameSeconds; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { P }

    public static class Input
    {
        internal static Touch[] nextTouches = new Touch[0];
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Touch[] touches { get { return nextTouches; } }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// Unlike Unity, where width and height are read-only, they can be set here.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        [Obsolete]
        public static void LoadLevel(string name) { Host.PendingScene = name; }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class Resources
    {
        /// <summary>
        /// Unlike Unity, which returns null for a missing path, this returns a blank placeholder
        /// object.
        /// </summary>
        public static Object Load(string path) { return Host.Asset(path); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { UnityHost.Host.PendingScene = name; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The menu imports this namespace without using a type from it.
    public interface ILocalUser { }
}
