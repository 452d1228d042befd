// Stand-in for UnityEngine's static services: Time, Input, Screen, Application, Debug,
// PlayerPrefs (kept in a file so a restart keeps the save) and a few settings holders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void ResetClock()
        {
            time = deltaTime = realtimeSinceStartup = 0f;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }

    public static class Input
    {
        /// <summary>Taps land in the middle of the 720x1280 screen.</summary>
        public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); } }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && EngineHost.mouseDownThisFrame;
        }

        /// <summary>Android's back key arrives as Escape.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && EngineHost.backKeyThisFrame;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 720x1280, while Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Japanese = 22,
        Korean = 23,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }

        public static NetworkReachability internetReachability
        {
            // This always reports a local-network connection, while Unity reports the device's
            // actual state, NotReachable included.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>The device's language, read from this machine's locale.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh":
                        return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK")
                            ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    // Any other language, French or German for instance, comes back as Unknown
                    // here, while Unity would name it.
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>Logs the address; the app goes to the background and comes back on the next frame.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            EngineHost.LeaveAndReturn();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.LogSink("[Log] " + message);
        }

        public static void LogError(object message)
        {
            EngineHost.LogSink("[Error] " + message);
        }

        public static void LogError(object message, Object context)
        {
            // The context object is dropped; in Unity it only links the message to an object in
            // the editor.
            LogError(message);
        }
    }

    public static class GUIUtility
    {
        /// <summary>There is no immediate-mode GUI to scale.</summary>
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedPath;

        /// <summary>The save file: PLAYERPREFS_FILE, else playerprefs.json in the working folder.</summary>
        public static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                string path = Path.GetFullPath(FilePath);
                if (values == null || loadedPath != path)
                {
                    loadedPath = path;
                    values = File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set writes the whole file at once, while Unity's PlayerPrefs keep changes in
            // memory until Save or a normal quit.
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(loadedPath, JsonSerializer.Serialize(Values));
        }

        /// <summary>Forgets what was read, so the next read comes from the file again (a restart).</summary>
        public static void Reload()
        {
            values = null;
        }

        public static void SetInt(string key, int value) { Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }

        static bool TryGet(string key, char type, out string raw)
        {
            raw = null;
            if (!Values.TryGetValue(key, out string stored) || stored.Length < 2 || stored[0] != type) return false;
            raw = stored.Substring(2);
            return true;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return TryGet(key, 'i', out string raw) ? int.Parse(raw, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return TryGet(key, 'f', out string raw) ? float.Parse(raw, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return TryGet(key, 's', out string raw) ? raw : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4,
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
    }
}
