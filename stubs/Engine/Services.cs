// Stands in for UnityEngine's static services: Time, Debug, Application, Screen, Shader, Input, PlayerPrefs, Resources, JsonUtility and the asset types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time => (float)EngineHost.time;
        public static float deltaTime => EngineHost.Step * timeScale;
        public static float unscaledDeltaTime => EngineHost.Step;
        public static float realtimeSinceStartup => (float)EngineHost.realTime;
        public static int frameCount => EngineHost.frame;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = 30;
        /// <summary>
        /// These report fixed values whatever the machine is: version 1.0.0, the Linux player and a
        /// local-network connection, where Unity reports the real build and device.
        /// </summary>
        public static string version => "1.0.0";
        public static string bundleIdentifier => "com.braleza.cardgame";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isPlaying => true;
        public static void Quit() => EngineHost.RaiseQuit();
        /// <summary>
        /// The link is only written to the console; Unity opens it in the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cardgame");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static int width => 1280;
        public static int height => 720;
    }

    public class Shader : Object
    {
        internal static bool warmedUp;
        public static void WarmupAllShaders() => warmedUp = true;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, Home, End, PageUp, PageDown, Insert,
        UpArrow, DownArrow, LeftArrow, RightArrow, Menu,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Mouse0, Mouse1
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
        /// <summary>
        /// GetKey reads the same set as GetKeyDown, so it reports a held key only when that set
        /// holds it. Unity keeps the two apart: GetKeyDown is true only on the first frame of a
        /// press.
        /// </summary>
        public static bool GetKey(KeyCode key) => EngineHost.keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.mouseDown;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom)) : new Dictionary<string, string>();
                }
                return values;
            }
        }
        static string Get(string key, char kind) => Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        /// <summary>
        /// Every set writes the whole file at once. Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        static void Set(string key, char kind, string v) { Values[key] = kind + ":" + v; Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(string name, byte[] data) { _name = name; this.data = data; }
        public byte[] bytes => data;
        public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Material : Object
    {
        public Texture mainTexture = new Texture2D(1, 1);
    }
    public class Font : Object
    {
        public Material material = new Material();
        readonly HashSet<char> requested = new HashSet<char>();
        public void RequestCharactersInTexture(string characters) => requested.UnionWith(characters);
    }

    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string name = path.Split('/').Last();
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                string dir = Path.GetDirectoryName(full);
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault() : null;
                if (file != null) return new TextAsset(name, File.ReadAllBytes(file));
                if (type == typeof(TextAsset)) return null;
            }
            // Unity gives null for a path with no asset. Here, a prefab or component request
            // creates and caches an empty template object under the path, a texture request gets a
            // new blank 1-by-1 texture, and any other type with a parameterless constructor gets a
            // new instance.
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!EngineHost.templates.TryGetValue(path, out GameObject t) || !t) EngineHost.templates[path] = t = new GameObject(name, true);
                return type == typeof(Object) || type == typeof(GameObject) ? t : t.GetComponent(type);
            }
            Object art = typeof(Texture).IsAssignableFrom(type) ? new Texture2D(1, 1)
                : !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null ? (Object)Activator.CreateInstance(type) : null;
            if (art != null) art.name = name;
            return art;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
        };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
