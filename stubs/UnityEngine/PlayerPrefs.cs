// Stand-in for UnityEngine.PlayerPrefs (Unity engine): saved settings, kept in memory, read on first use
// from prefs.json in Application.persistentDataPath and written there by Save().
// File format: { "ints": { "key": 1, ... }, "strings": { "key": "text", ... } }.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which also has float values, DeleteKey and a one-argument GetString, this stub
    /// offers only int and string values and none of those members.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "prefs.json";

        private static Dictionary<string, int> s_Ints;
        private static Dictionary<string, string> s_Strings;

        public static bool HasKey(string key)
        {
            Load();
            return s_Ints.ContainsKey(key) || s_Strings.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            Load();
            int value;
            return s_Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load();
            s_Strings.Remove(key);
            s_Ints[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            Load();
            string value;
            return s_Strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Load();
            s_Ints.Remove(key);
            s_Strings[key] = value ?? string.Empty;
        }

        public static void DeleteAll()
        {
            Load();
            s_Ints.Clear();
            s_Strings.Clear();
        }

        public static void Save()
        {
            Load();
            PrefsFile file = new PrefsFile();
            file.ints = s_Ints;
            file.strings = s_Strings;
            string json = JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), json);
        }

        // Drops the cache: the next use reads the file again (from the current GAME_DATA_DIR).
        internal static void Unload()
        {
            s_Ints = null;
            s_Strings = null;
        }

        private static void Load()
        {
            if (s_Ints != null)
            {
                return;
            }
            s_Ints = new Dictionary<string, int>();
            s_Strings = new Dictionary<string, string>();
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                PrefsFile file = JsonSerializer.Deserialize<PrefsFile>(File.ReadAllText(path));
                if (file != null && file.ints != null)
                {
                    s_Ints = file.ints;
                }
                if (file != null && file.strings != null)
                {
                    s_Strings = file.strings;
                }
            }
            catch (JsonException e)
            {
                Debug.LogError("PlayerPrefs: " + path + " is not readable: " + e.Message);
            }
        }

        private sealed class PrefsFile
        {
            public Dictionary<string, int> ints { get; set; }

            public Dictionary<string, string> strings { get; set; }
        }
    }
}
