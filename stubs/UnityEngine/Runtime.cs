// Stand-in for Unity's Time, Input, Screen, Application, PlayerPrefs and Debug: only the members the
// game's scripts call, as static fields that the host or a test may set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool mouseButton0;
        public static Vector3 mousePosition;
        /// <summary>The key released in this frame; cleared after the frame.</summary>
        public static KeyCode keyUp;
        public static Touch[] touches = new Touch[0];

        public static bool GetMouseButton(int button) { return button == 0 && mouseButton0; }
        public static bool GetKeyUp(KeyCode key) { return key == keyUp && key != KeyCode.None; }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        internal static void Reset()
        {
            mouseButton0 = false;
            mousePosition = Vector3.zero;
            keyUp = KeyCode.None;
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width = 480, height = 800;
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        public static RuntimePlatform platform;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pendingScene = name; }

        public static void Quit() { Engine.Quit = true; }
    }

    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> values = new Dictionary<string, int>();

        /// <summary>Stand-in only: keeps the values in a key=value text file; null keeps them in memory.</summary>
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int i = line.LastIndexOf('=');
                if (i > 0) values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; Save(); }

        public static void DeleteAll() { values.Clear(); Save(); }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
