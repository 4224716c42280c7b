// Stand-in for the Unity engine: time, input, logging, prefs, screen, shaders, animation and
// inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum KeyCode { R }

    public static class Input
    {
        internal static readonly HashSet<object> down = new HashSet<object>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
    }

    // Kept in memory; Save writes them to a file that the next run reads back.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, object> prefs = Load();

        static Dictionary<string, object> Load()
        {
            var loaded = new Dictionary<string, object>();
            foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                string[] parts = line.Split('\t');
                loaded[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : float.Parse(parts[2], CultureInfo.InvariantCulture);
            }
            return loaded;
        }

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;

        public static void Save() => File.WriteAllLines(file, prefs.Select(p => string.Join("\t", p.Key, p.Value is int ? "int" : "float", Convert.ToString(p.Value, CultureInfo.InvariantCulture))));

        internal static void Clear()
        {
            prefs.Clear();
            File.Delete(file);
        }
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();

        internal Material() { }
        public Material(Material source) { values = new Dictionary<int, object>(source.values); }

        public void SetFloat(int id, float value) => values[id] = value;
        public void SetColor(int id, Color value) => values[id] = value;
        public void SetVector(int id, Vector4 value) => values[id] = value;
        public float GetFloat(int id) => Get<float>(id);
        public Color GetColor(int id) => Get<Color>(id);
        public Vector4 GetVector(int id) => Get<Vector4>(id);

        T Get<T>(int id) => values.TryGetValue(id, out object v) ? (T)v : default;
    }

    // Parameters only: a set trigger reads true through GetBool.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
    }

    public class SpriteRenderer : Component { }

    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
