// Stand-in for UnityEngine.PlayerPrefs: typed keys kept in a JSON file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        }

        const string FileName = "PlayerPrefs.json";
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            WriteIndented = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };
        static Store store;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        static Store Data
        {
            get
            {
                if (store is null || loadedFrom != Application.persistentDataPath) Reload();
                return store;
            }
        }

        internal static void Reload()
        {
            loadedFrom = Application.persistentDataPath;
            store = new Store();
            try
            {
                if (File.Exists(FilePath)) store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options) ?? new Store();
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs file could not be read: " + e.Message); }
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>
        /// Each set writes the file at once in this stub; Unity keeps changes in memory until Save
        /// is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; Save(); }

        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key);

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
        }

        public static void Save()
        {
            var data = Data;
            Directory.CreateDirectory(Application.persistentDataPath);
            var temp = FilePath + "." + Environment.ProcessId + ".tmp";
            File.WriteAllText(temp, JsonSerializer.Serialize(data, options));
            File.Move(temp, FilePath, true);
        }
    }
}
