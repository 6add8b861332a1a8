// Stand-in for the Unity engine: PlayerPrefs. Kept in memory and written through, on every change,
// to PlayerPrefs.json in Application.persistentDataPath; read from that file when the path is set.
// PlayerPrefs.Reload() reads the file again (tests: a second run of the game).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_Store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        public static void Reload()
        {
            var path = FilePath;
            s_Store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
        }

        static Store Data { get { if (s_Store == null) Reload(); return s_Store; } }

        /// <summary>
        /// Unity keeps changes in memory until PlayerPrefs.Save is called or the application quits,
        /// whereas this stub rewrites the whole JSON file after every Set or Delete call.
        /// </summary>
        static void Write() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }

        static void Forget(string key) { Data.ints.Remove(key); Data.strings.Remove(key); }

        public static void SetInt(string key, int value) { Forget(key); Data.ints[key] = value; Write(); }
        public static void SetString(string key, string value) { Forget(key); Data.strings[key] = value ?? ""; Write(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Forget(key); Write(); }
        public static void DeleteAll() { s_Store = new Store(); Write(); }
    }
}
