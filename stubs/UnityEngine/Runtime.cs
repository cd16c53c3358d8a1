// Stand-in for the Unity engine's runtime services: Time, Input, PlayerPrefs (in memory or a file), Debug,
// Application, Resources (registered prefabs, .txt and .wav files) and the assets they load.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    // Fixed frames: every frame lasts captureDeltaTime (0.02 s) times timeScale, one FixedUpdate each.
    public static class Time
    {
        static double s_dTime;
        /// <summary>
        /// Unity's captureDeltaTime defaults to 0, which leaves frames at real time; here it starts
        /// at 0.02 s, and Reset restores that.
        /// </summary>
        public static float captureDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float deltaTime { get { return captureDeltaTime * timeScale; } }
        public static float unscaledDeltaTime { get { return captureDeltaTime; } }
        public static float time { get { return (float)s_dTime; } }
        public static int frameCount { get; private set; }

        internal static void NextFrame()
        {
            frameCount++;
            s_dTime += deltaTime;
        }

        internal static void Reset()
        {
            s_dTime = 0;
            frameCount = 0;
            captureDeltaTime = 0.02f;
            timeScale = 1f;
        }
    }

    // Virtual buttons whose state the host sets (EngineHost.SetButton); "down" and "up" last one frame.
    public static class Input
    {
        internal static readonly Dictionary<string, bool> s_dicHeld = new Dictionary<string, bool>();
        internal static readonly Dictionary<string, bool> s_dicFrameHeld = new Dictionary<string, bool>();
        static readonly Dictionary<string, bool> s_dicLastHeld = new Dictionary<string, bool>();

        internal static void NextFrame()
        {
            s_dicLastHeld.Clear();
            foreach (KeyValuePair<string, bool> pair in s_dicFrameHeld) s_dicLastHeld[pair.Key] = pair.Value;
            s_dicFrameHeld.Clear();
            foreach (KeyValuePair<string, bool> pair in s_dicHeld) s_dicFrameHeld[pair.Key] = pair.Value;
        }

        static bool Held(Dictionary<string, bool> dic, string buttonName)
        {
            bool held;
            // A name with no entry gives false here, whereas Unity throws an ArgumentException for
            // a button that is not set up in its Input Manager.
            return dic.TryGetValue(buttonName, out held) && held;
        }

        public static bool GetButton(string buttonName) { return Held(s_dicFrameHeld, buttonName); }
        public static bool GetButtonDown(string buttonName) { return Held(s_dicFrameHeld, buttonName) && !Held(s_dicLastHeld, buttonName); }
        public static bool GetButtonUp(string buttonName) { return !Held(s_dicFrameHeld, buttonName) && Held(s_dicLastHeld, buttonName); }
    }

    // In memory; once the host names a file (EngineHost.KeepPreferences), also in that plain file,
    // one "key<TAB>int|float<TAB>value" a line, read then and written on each change.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_dicPrefs = new Dictionary<string, object>();
        internal static string s_strFile;

        internal static void Load(string file)
        {
            s_strFile = file;
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts[1] == "int") s_dicPrefs[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else s_dicPrefs[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
            }
        }

        static void Save()
        {
            if (s_strFile == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in s_dicPrefs)
            {
                string type = pair.Value is int ? "int" : "float";
                lines.Add(pair.Key + "\t" + type + "\t" + ((IFormattable)pair.Value).ToString(null, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(s_strFile, lines);
        }

        public static bool HasKey(string key) { return s_dicPrefs.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return s_dicPrefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static void SetInt(string key, int value) { s_dicPrefs[key] = value; Save(); }
        public static void SetFloat(string key, float value) { s_dicPrefs[key] = value; Save(); }
        public static void DeleteAll() { s_dicPrefs.Clear(); Save(); }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(text);
            Application.Raise(text, type);
        }

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception) { Write(exception, LogType.Exception); }
        // Pauses the editor; a player has none, so this does nothing.
        public static void Break() { }
    }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Unity gives the project's Assets folder in the editor or the player's data folder; this
        /// stub gives the program's base directory.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory; } }

        // The machine's user interface language.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                // Only Chinese and English are told apart here, and every other language gives
                // Unknown, while Unity names many more languages.
                return lang == "zh" ? SystemLanguage.Chinese : lang == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        internal static void Raise(string text, LogType type)
        {
            // The stack trace argument is always empty here; Unity passes the trace of the logging
            // call.
            if (logMessageReceived != null) logMessageReceived(text, "", type);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public sealed class Sprite : Object
    {
        public Rect rect;
        // The stand-in's own: a blank sprite of that name and size (Unity cuts sprites from textures).
        public Sprite(string name, float width = 64, float height = 64)
        {
            this.name = name;
            rect = new Rect(0, 0, width, height);
        }
    }

    public class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, Color> m_dicColors = new Dictionary<string, Color>();

        // The stand-in's own: a material of that name (Unity makes one from a shader).
        public Material(string name) { this.name = name; }
        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, Color> pair in source.m_dicColors) m_dicColors[pair.Key] = pair.Value;
        }

        public void SetColor(string propertyName, Color color) { m_dicColors[propertyName] = color; }
        public Color GetColor(string propertyName)
        {
            Color c;
            return m_dicColors.TryGetValue(propertyName, out c) ? c : new Color(0, 0, 0, 0);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> s_dicPrefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, Object> s_dicLoaded = new Dictionary<string, Object>();

        // A registered prefab (or its component of type T), else Resources/path.txt or .wav beside the
        // program, else null.
        public static T Load<T>(string path) where T : Object
        {
            GameObject prefab;
            if (s_dicPrefabs.TryGetValue(path, out prefab))
            {
                if (typeof(T).IsAssignableFrom(typeof(GameObject))) return (T)(Object)prefab;
                return typeof(Component).IsAssignableFrom(typeof(T)) ? prefab.GetComponent(typeof(T)) as T : null;
            }
            Object asset;
            if (!s_dicLoaded.TryGetValue(path, out asset))
            {
                asset = LoadFile(path);
                if (asset != null) s_dicLoaded[path] = asset;
            }
            return asset as T;
        }

        static Object LoadFile(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".txt"))
            {
                return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            }
            if (File.Exists(file + ".wav"))
            {
                return new AudioClip { name = Path.GetFileName(path), length = WavLength(File.ReadAllBytes(file + ".wav")) };
            }
            return null;
        }

        // Seconds of sound: the data chunk's size over the byte rate in the fmt chunk.
        static float WavLength(byte[] wav)
        {
            int byteRate = 0;
            for (int pos = 12; pos + 8 <= wav.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(wav, pos, 4);
                int size = BitConverter.ToInt32(wav, pos + 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(wav, pos + 16);
                if (id == "data") return byteRate == 0 ? 0f : size / (float)byteRate;
                pos += 8 + size + (size & 1);
            }
            return 0f;
        }
    }
}
