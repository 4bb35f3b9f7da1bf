// Stands in for the Unity engine: PlayerPrefs, kept as JSON in playerprefs.json under the data folder (GAME_DATA_DIR).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(Application.DataDir, "playerprefs.json"); } }

        static Store Prefs
        {
            get
            {
                if (store == null)
                {
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        static void Drop(string key)
        {
            Prefs.ints.Remove(key);
            Prefs.floats.Remove(key);
            Prefs.strings.Remove(key);
        }

        static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }

        /// <summary>
        /// Each setter and DeleteKey rewrites the whole JSON file at once, where Unity keeps
        /// changes in memory until PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Drop(key); Prefs.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Drop(key); Prefs.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Drop(key); Prefs.strings[key] = value ?? ""; Save(); }
        public static int GetInt(string key, int defaultValue = 0) { return Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Drop(key); Save(); }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }
    }
}
