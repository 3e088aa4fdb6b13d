// Stand-in for the Unity engine: time, input, settings, logging and the files a build ships.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
    }

    public enum KeyCode { Escape }

    /// <summary>Fed by the host: a key it releases is up during the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        /// <summary>
        /// This is settable here so the host can feed it, whereas in Unity it is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static void ReleaseKey(KeyCode key) => released.Add(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void NextFrame()
        {
            up.Clear();
            up.UnionWith(released);
            released.Clear();
        }

        internal static void Reset()
        {
            up.Clear();
            released.Clear();
            mousePosition = default;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and start empty on each run. Save writes a text file that
        /// this class never reads back, whereas Unity keeps saved prefs across runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;

        public static void Save() =>
            File.WriteAllLines(path, ints.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        /// <summary>No device here: the URL is logged and kept for the host to read.</summary>
        public static string lastOpenedURL;

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Engine.Log("open " + url);
        }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        public byte[] bytes { get; internal set; }
    }

    /// <summary>Loads Resources/PATH.xml (or .txt) from beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            foreach (var ext in new[] { ".xml", ".txt" })
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file))
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }
    }
}
