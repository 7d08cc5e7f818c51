// Stand-in for the Unity engine: saved preferences, the player log, input, time, random numbers and the application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        static void Save()
        {
            File.WriteAllLines(FilePath, values.Select(v => v.Key + "\t" + v.Value));
        }

        public static int GetInt(string key) { return values.TryGetValue(key, out string v) ? int.Parse(v) : 0; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out string v) ? float.Parse(v) : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : ""; }

        /// <summary>
        /// Each set writes the whole file at once, where Unity writes preferences on quit or on
        /// PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
    }

    public static class Debug
    {
        static StreamWriter log;

        internal static void Open()
        {
            log?.Dispose();
            log = new StreamWriter(Environment.GetEnvironmentVariable("UNITY_LOG") ?? "Player.log", false);
        }

        internal static void Flush() { log?.Flush(); }

        public static void Log(object message) { log?.WriteLine(message); }
        public static void LogError(object message) { log?.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None, Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.held.Contains(key) || Engine.down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Application
    {
        /// <summary>
        /// A fixed string, not the project's version as in Unity.
        /// </summary>
        public static string version { get { return "1.0"; } }

        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// Writes the address to the engine's output instead of opening it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Out.WriteLine(url); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
