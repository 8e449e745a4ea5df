// Stands in for the Unity engine: Resources read from a folder beside the program, TextAsset, PlayerPrefs kept in a file, Debug and LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>The folder that holds the resources; "Resources" beside the program unless set.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, string> files = new Dictionary<string, string>();

        public static Object Load(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(root, path));
            string file;
            if (!files.TryGetValue(dir + "|" + path, out file))
            {
                file = Directory.Exists(dir)
                    ? Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)).OrderBy(f => f).FirstOrDefault()
                    : null;
                files[dir + "|" + path] = file;
            }
            Object asset = file == null ? null : Asset(file);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static Object[] LoadAll(string path)
        {
            string dir = Path.Combine(root, path.Trim('/'));
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).Select(Asset).Where(a => a != null).ToArray();
        }

        static Object Asset(string file)
        {
            if (cache.TryGetValue(file, out Object asset)) return asset;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json": case ".txt": case ".bytes":
                    asset = new TextAsset(File.ReadAllText(file)) { name = name };
                    break;
                case ".wav": case ".ogg": case ".mp3":
                    // Every sound loads with length 0 here, whereas Unity gives the clip's real
                    // duration.
                    asset = new AudioClip { name = name, length = 0 };
                    break;
                default:
                    // Other file types, images included, load as nothing here, whereas Unity would
                    // load them as textures and other assets.
                    return null;
            }
            cache[file] = asset;
            return asset;
        }
    }

    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.json";
        static Dictionary<string, string> values;

        /// <summary>The file the preferences are kept in; setting it reads that file.</summary>
        public static string path
        {
            get { return file; }
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Each set rewrites the whole file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quit.
            File.WriteAllText(file, JsonSerializer.Serialize(values, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        /// <summary>
        /// All values are kept as strings, so GetInt reads back a number saved with SetString,
        /// whereas Unity returns the default for a key stored as another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Engine.LogError(message?.ToString()); }
    }

    public struct LayerMask
    {
        /// <summary>The project's layers: Unity's built-in ones and the two NGUI layers of its settings; -1 for any other name.</summary>
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }, { "NGUI", 8 }, { "NGUI2", 9 }
        };

        public static int NameToLayer(string layerName) { return layers.TryGetValue(layerName, out int layer) ? layer : -1; }
    }
}
