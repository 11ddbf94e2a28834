// Stand-in for UnityEngine.Application and PlayerPrefs: the data folder is under the system temp folder unless GAME_DATA_PATH names one; no network, no advertising id.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        private static readonly List<string> s_OpenedURLs = new List<string>();

        public static string version
        {
            get { return "1.0"; }
        }

        /// <summary>The page URL of a web build; empty here.</summary>
        public static string absoluteURL
        {
            get { return string.Empty; }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>This machine reaches no network.</summary>
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.NotReachable; }
        }

        /// <summary>Stand-in only: the URLs OpenURL was asked to open, in order (no browser here).</summary>
        public static IReadOnlyList<string> openedURLs
        {
            get { return s_OpenedURLs; }
        }

        public static void OpenURL(string url)
        {
            s_OpenedURLs.Add(url);
        }

        /// <summary>No advertising identifier on this platform: false, and the callback is never called (as Unity does).</summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            return false;
        }
    }

    public enum NetworkReachability
    {
        NotReachable
    }

    /// <summary>Kept in memory, written to a file under Application.persistentDataPath on Save.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object>();
                }
                return s_Values;
            }
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        /// <summary>Empties the values and the file (the stand-in's way to start a test from no save).</summary>
        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
    }
}
