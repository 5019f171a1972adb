// Replacement for the GameDataEditor runtime (namespace GameDataEditor): reads the game data file
// (JSON: key -> object with "_gdeSchema" and its fields) and hands out one shared data object per
// key, so that a change made through one reference is seen through all.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        public string Key;

        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
    }

    public static class GDEDataManager
    {
        public static Dictionary<string, object> DataDictionary;
        internal static Dictionary<string, IGDEData> shared;

        // file: the text asset's path under Resources.
        public static void Init(string file)
        {
            DataDictionary = (Dictionary<string, object>)Read(JsonDocument.Parse(Resources.Load<TextAsset>(file).text).RootElement);
            shared = new Dictionary<string, IGDEData>();
        }

        static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Read(p.Value));
                case JsonValueKind.Array: return e.EnumerateArray().Select(Read).ToList();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.GetDouble();
                default: return e.GetBoolean();
            }
        }
    }

    public static class DictionaryExtensions
    {
        // key names a data object of the dictionary, or a field that holds another object's key.
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
        {
            value = null;
            if (!dict.TryGetValue(key, out var raw))
            {
                return false;
            }
            if (raw is string reference)
            {
                return GDEDataManager.DataDictionary.TryGetCustom(reference, out value);
            }
            if (GDEDataManager.shared.TryGetValue(key, out var known) && known is T same)
            {
                value = same;
                return true;
            }
            value = new T();
            value.LoadFromDict(key, (Dictionary<string, object>)raw);
            GDEDataManager.shared[key] = value;
            return true;
        }

        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData, new()
        {
            value = new List<T>();
            if (!dict.TryGetValue(key, out var raw))
            {
                return false;
            }
            foreach (string itemKey in (List<object>)raw)
            {
                GDEDataManager.DataDictionary.TryGetCustom(itemKey, out T item);
                value.Add(item);
            }
            return true;
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            value = dict.TryGetValue(key, out var raw) ? Convert.ToInt32(raw) : 0;
            return raw != null;
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            value = dict.TryGetValue(key, out var raw) ? Convert.ToSingle(raw) : 0;
            return raw != null;
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            value = dict.TryGetValue(key, out var raw) && (bool)raw;
            return raw != null;
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            value = dict.TryGetValue(key, out var raw) ? (string)raw : null;
            return raw != null;
        }

        // A colour is {"r", "g", "b", "a"}.
        public static bool TryGetColor(this Dictionary<string, object> dict, string key, out Color value)
        {
            value = default;
            if (!dict.TryGetValue(key, out var raw))
            {
                return false;
            }
            var c = ((Dictionary<string, object>)raw).ToDictionary(p => p.Key, p => Convert.ToSingle(p.Value));
            value = new Color(c["r"], c["g"], c["b"], c["a"]);
            return true;
        }
    }
}
