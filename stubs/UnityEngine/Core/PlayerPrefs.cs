// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): not Unity's code.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        private static Dictionary<string, object> s_values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values == null)
                {
                    Load();
                }
                return s_values;
            }
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each change writes the file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        internal static void Load()
        {
            if (Application.persistentDataPath == null)
            {
                EngineStandIn.Host.UseFreshDataFolder();
            }
            s_values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
            {
                return;
            }
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath));
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
            {
                // Numbers come back as int and all else as string, so floats are not kept here,
                // while Unity also stores float values.
                s_values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s_values));
        }
    }
}
