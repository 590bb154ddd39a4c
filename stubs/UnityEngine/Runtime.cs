// Stand-in for the Unity engine's runtime services: Debug (to standard output), Time, Application,
// Screen, SystemInfo, Input (held keys and mouse, set by the host), PlayerPrefs kept in a file,
// JsonUtility (System.Text.Json over public fields) and Resources.Load of the copied Resources/ files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogException(Exception e) { Engine.LogException(e); }
        public static void Break() { }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static bool runInBackground;
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string persistentDataPath { get { return Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsPath)); } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static int width = 1280, height = 720;
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo
    {
        public static DeviceType deviceType { get { return Engine.Device; } }
    }

    public enum KeyCode { None, A, D, P, S, W, Mouse0 }

    /// <summary>Keys and the mouse are held by the host (press/release); mousePosition defaults to the screen centre.</summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        public static Vector3 mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

        public static void Press(KeyCode k)
        {
            if (held.Add(k)) pressed.Add(k);
        }
        public static void Release(KeyCode k) { held.Remove(k); }
        internal static void EndFrame() { pressed.Clear(); }

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return pressed.Contains(k); }
        public static bool GetMouseButton(int button) { return button == 0 && held.Contains(KeyCode.Mouse0); }
    }

    /// <summary>Values live in the JSON file at Engine.PrefsPath and are written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (values == null)
                values = File.Exists(Engine.PrefsPath)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Engine.PrefsPath))
                    : new Dictionary<string, string>();
            return values;
        }

        public static string GetString(string key)
        {
            string v;
            return Values().TryGetValue(key, out v) ? v : "";
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            File.WriteAllText(Engine.PrefsPath, JsonSerializer.Serialize(values));
        }
    }

    /// <summary>Public fields only; null strings are written as "" as Unity's serializer does.</summary>
    public static class JsonUtility
    {
        sealed class NullAsEmpty : JsonConverter<string>
        {
            public override bool HandleNull { get { return true; } }
            public override string Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o) { return r.GetString() ?? ""; }
            public override void Write(Utf8JsonWriter w, string v, JsonSerializerOptions o) { w.WriteStringValue(v ?? ""); }
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true, Converters = { new NullAsEmpty() } };

        public static string ToJson(object o) { return JsonSerializer.Serialize(o, o.GetType(), options); }

        public static T FromJson<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default(T) : JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Reads the files that the build copies into Resources/ beside the game.</summary>
    public static class Resources
    {
        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*") : new string[0];
            return files.Length == 0 ? null : new TextAsset { name = path, text = File.ReadAllText(files[0]) };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The load happens at the next frame (or when the host flushes), as Unity's does at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string name) { Engine.RequestScene(name); }
    }
}
