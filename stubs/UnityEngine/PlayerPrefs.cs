// Stand-in for UnityEngine.PlayerPrefs (Unity engine): ints, floats and strings by key, kept in
// <Application.persistentDataPath>/playerprefs.json, read on first use and written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        // Each key holds one value: an int, a float or a string.
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        private static string s_LoadedFile;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        #region Unity API

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static bool HasKey(string key)
        {
            EnsureLoaded();
            return s_Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            EnsureLoaded();
            s_Values.Clear();
            // Clearing also writes the file at once here, where Unity writes deletions only on
            // Save or when the application quits.
            Save();
        }

        public static void Save()
        {
            EnsureLoaded();
            Directory.CreateDirectory(Path.GetDirectoryName(s_LoadedFile));
            using (var stream = new FileStream(s_LoadedFile, FileMode.Create))
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                writer.WriteStartObject();
                WriteSection(writer, "ints", typeof(int));
                WriteSection(writer, "floats", typeof(float));
                WriteSection(writer, "strings", typeof(string));
                writer.WriteEndObject();
            }
        }

        #endregion

        #region File

        private static T Get<T>(string _Key, T _Default)
        {
            EnsureLoaded();
            object value;
            return s_Values.TryGetValue(_Key, out value) && value is T ? (T)value : _Default;
        }

        private static void Set(string _Key, object _Value)
        {
            EnsureLoaded();
            s_Values[_Key] = _Value;
            // Every set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until Save is called or the application quits.
            Save();
        }

        /// <summary>Reads the file on first use, and again when persistentDataPath changes.</summary>
        private static void EnsureLoaded()
        {
            string file = FilePath;
            if (file == s_LoadedFile)
                return;
            s_LoadedFile = file;
            s_Values.Clear();
            if (!File.Exists(file))
                return;
            using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement section;
                if (json.RootElement.TryGetProperty("ints", out section))
                    foreach (JsonProperty p in section.EnumerateObject())
                        s_Values[p.Name] = p.Value.GetInt32();
                if (json.RootElement.TryGetProperty("floats", out section))
                    foreach (JsonProperty p in section.EnumerateObject())
                        s_Values[p.Name] = p.Value.GetSingle();
                if (json.RootElement.TryGetProperty("strings", out section))
                    foreach (JsonProperty p in section.EnumerateObject())
                        s_Values[p.Name] = p.Value.GetString();
            }
        }

        private static void WriteSection(Utf8JsonWriter _Writer, string _Name, System.Type _Type)
        {
            _Writer.WriteStartObject(_Name);
            foreach (KeyValuePair<string, object> pair in s_Values)
            {
                if (pair.Value is int && _Type == typeof(int))
                    _Writer.WriteNumber(pair.Key, (int)pair.Value);
                else if (pair.Value is float && _Type == typeof(float))
                    _Writer.WriteNumber(pair.Key, (float)pair.Value);
                else if (pair.Value is string && _Type == typeof(string))
                    _Writer.WriteString(pair.Key, (string)pair.Value);
            }
            _Writer.WriteEndObject();
        }

        /// <summary>EngineLoop.Reset: the next use reads the file again.</summary>
        internal static void EngineForget()
        {
            s_LoadedFile = null;
            s_Values.Clear();
        }

        #endregion
    }
}
