// Stand-in for Unity's UnityEngine.Application, RuntimePlatform, Screen, Resolution, SystemInfo,
// QualitySettings, Shader, PlayerPrefs and Debug (engine API); not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static bool isEditor { get { return false; } }

        // The folder named by GAME_DATA_DIR (default ./gamedata), read on each access and created.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = "./gamedata";
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // The player's data folder; kept inside GAME_DATA_DIR here so that one folder holds a whole save.
        public static string dataPath { get { return Path.Combine(persistentDataPath, "Data"); } }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            if (EngineHost.QuitRequested) return;
            foreach (GameObject g in Engine.SceneObjects)
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour mb && c.awoken && !c.destroyed) Engine.CallLifecycle(mb, "OnApplicationQuit");
            EngineHost.QuitRequested = true;
        }

        /// <summary>
        /// This stub only writes the URL to the log, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        // Nothing is drawn here, so the screenshot is an empty file of that name.
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, new byte[0]);
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        static int w = 1280, h = 720;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static int sleepTimeout { get; set; } = -2; // Unity's SleepTimeout.SystemSetting
        public static Resolution currentResolution { get { return new Resolution { width = w, height = h }; } }
        /// <summary>
        /// The fullscreen argument is ignored, and the size is only stored for width, height and
        /// currentResolution.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; }
        internal static void Reset() { w = 1280; h = 720; }
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// This stub reports the memory the .NET garbage collector may use, in MiB, rather than the
        /// machine's installed memory that Unity reports.
        /// </summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        static readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        static readonly HashSet<string> keywords = new HashSet<string>();

        public static int globalMaximumLOD { get; set; } = int.MaxValue;
        /// <summary>
        /// Keywords and global values are only stored and have no effect on drawing, unlike Unity.
        /// </summary>
        public static void EnableKeyword(string keyword) { keywords.Add(keyword); }
        public static void SetGlobalFloat(string name, float value) { floats[name] = value; }
        public static void SetGlobalVector(string name, Vector4 value) { vectors[name] = value; }
    }

    // Key/value pairs kept in one file in persistentDataPath, written on each change.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Store
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, FileName);
                if (values == null || loadedFrom != file)
                {
                    values = new Dictionary<string, string>();
                    loadedFrom = file;
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }

        // A restart reads the file again.
        internal static void DropCache() { values = null; }

        static void Write()
        {
            var s = Store;
            File.WriteAllLines(loadedFrom, s.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        // Each value is stored with its kind: i:5, s:text.
        static void Set(string key, string kind, string value) { Store[key] = kind + ":" + value; Write(); }

        static string Get(string key, string kind)
        {
            return Store.TryGetValue(key, out string v) && v.StartsWith(kind + ":") ? v.Substring(2) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "i");
            return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }

        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Store.Remove(key)) Write(); }
        public static void DeleteAll() { Store.Clear(); Write(); }
        public static void Save() { Write(); }
    }

    public static class Debug
    {

        public static void Log(object message) { EngineHost.Log.WriteLine(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// The context object is ignored in this stub, and warnings and errors go to the same log
        /// with a text prefix instead of a separate log type.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }
}
