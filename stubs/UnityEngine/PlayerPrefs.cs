// Stand-in for the Unity engine's PlayerPrefs: kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

        public static void SetString(string key, string value) { _strings[key] = value; }

        public static string GetString(string key) { return GetString(key, ""); }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return _strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool HasKey(string key) { return _strings.ContainsKey(key); }

        public static void DeleteAll() { _strings.Clear(); }
    }
}
