// Stand-in for Unity's PlayerPrefs: typed values kept in persistentDataPath/PlayerPrefs.json, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Entry
        {
            [JsonPropertyName("int")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] public int? Int { get; set; }
            [JsonPropertyName("float")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] public float? Float { get; set; }
            [JsonPropertyName("string")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] public string String { get; set; }
        }

        static Dictionary<string, Entry> cache;
        static string cachePath;

        static string FilePath => Path.Combine(Engine.DataPath, "PlayerPrefs.json");

        static Dictionary<string, Entry> Prefs
        {
            get
            {
                if (cache == null || cachePath != Engine.DataPath)
                {
                    cachePath = Engine.DataPath;
                    cache = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, Entry>();
                }
                return cache;
            }
        }

        internal static void ClearCache()
        {
            cache = null;
        }

        /// <summary>
        /// Unity keeps preferences in a platform store and writes them to disk on Save or at quit.
        /// Here every Set, DeleteKey and DeleteAll rewrites the whole JSON file under
        /// Engine.DataPath at once.
        /// </summary>
        static void Write()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out Entry e) && e.Int.HasValue ? e.Int.Value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Prefs.TryGetValue(key, out Entry e) && e.Float.HasValue ? e.Float.Value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Prefs.TryGetValue(key, out Entry e) && e.String != null ? e.String : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = new Entry { Int = value };
            Write();
        }

        public static void SetFloat(string key, float value)
        {
            Prefs[key] = new Entry { Float = value };
            Write();
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = new Entry { String = value ?? "" };
            Write();
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Prefs.Remove(key);
            Write();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Write();
        }

        public static void Save()
        {
            Write();
        }
    }
}
