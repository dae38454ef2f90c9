// Stand-in for Unity's static services (Screen, Input, Cursor, Time, Debug, Random, PlayerPrefs,
// Resources, Application, SceneManager) and the small types that go with them. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public enum KeyCode { Escape, Space }

    public static class Screen
    {
        public static int width = 960, height = 640;
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // An int from min up to, not including, max; min when the range is empty.
        public static int Range(int min, int max) { return max > min ? random.Next(min, max) : min; }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) { ints[key] = value; }
        public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
        public static void DeleteAll() { ints.Clear(); }
    }

    // Finds Resources/<path>.png beside the build; the same object for the same path.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            // Only Sprite loads here, from a .png file; every other type gives null, unlike Unity,
            // which loads any asset type.
            if (typeof(T) != typeof(Sprite)) return null;
            if (!loaded.ContainsKey(path) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
                loaded[path] = new Sprite { name = Path.GetFileName(path) };
            return loaded.TryGetValue(path, out Object sprite) ? (T)sprite : null;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            loadedLevelName = null;
            Host.pendingLoad = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Application.loadedLevel = -1;
            Application.loadedLevelName = sceneName;
            Host.pendingLoad = true;
        }
    }
}
