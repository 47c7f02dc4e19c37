// Stand-in for the game engine's UnityEngine API (plain, not an engine): PlayerPrefs, kept in memory and, when FilePath is set, in a file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each preference as a boxed int, float or string in one dictionary; setting FilePath
    /// clears it and reloads it from a file of tab-separated type, key and value lines, with tabs,
    /// newlines and backslashes escaped. Unity writes to disk only on Save or on quit, but here
    /// every Set and DeleteAll rewrites the whole file at once.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        static string filePath;

        // Null keeps the store in memory only; setting a file loads it when present.
        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                store.Clear();
                if (value == null || !File.Exists(value))
                {
                    return;
                }
                foreach (string line in File.ReadAllLines(value))
                {
                    string[] part = line.Split('\t');
                    if (part.Length != 3)
                    {
                        continue;
                    }
                    string key = Unescape(part[1]);
                    if (part[0] == "i")
                    {
                        store[key] = int.Parse(part[2], CultureInfo.InvariantCulture);
                    }
                    else if (part[0] == "f")
                    {
                        store[key] = float.Parse(part[2], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        store[key] = Unescape(part[2]);
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return store.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return store.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            store.Clear();
            Save();
        }

        // One line per key: type, key and value split by tabs.
        public static void Save()
        {
            if (filePath == null)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in store)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture)
                    : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value);
                text.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(value).Append('\n');
            }
            File.WriteAllText(filePath, text.ToString());
        }

        static void Set(string key, object value)
        {
            store[key] = value;
            Save();
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                b.Append(c);
            }
            return b.ToString();
        }
    }
}
