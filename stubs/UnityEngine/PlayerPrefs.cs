// Stand-in for Unity's PlayerPrefs (UnityEngine): ints, floats and strings by key, written to one file on every
// Set (path from the env var PLAYERPREFS_FILE, else <LocalApplicationData>/AirHockey/PlayerPrefs.txt).
// File lines: key, type (i/f/s) and value, tab-separated, with \\, \t, \n and \r escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every pref in one dictionary, filled from the file the first time any member touches
    /// Values, and rewrites the whole file from that dictionary on each change; Save reads Values
    /// before it uses the path, and that first read is what sets the path.
    /// </summary>
    public class PlayerPrefs
    {
        private static Dictionary<string, object> _values;
        private static string _path;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    Load();
                }
                return _values;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
            Save();
        }

        public static void DeleteKey(string key)
        {
            // Unlike Unity, which keeps a deletion in memory until Save or quit, a removed key is
            // written to the file at once; a key that was absent writes nothing.
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> entry in Values)
            {
                string type = entry.Value is int ? "i" : entry.Value is float ? "f" : "s";
                string value = entry.Value is float ? ((float)entry.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(entry.Value, CultureInfo.InvariantCulture);
                text.Append(Escape(entry.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
            }
            string directory = Path.GetDirectoryName(_path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllText(_path, text.ToString());
        }

        private static void Load()
        {
            _values = new Dictionary<string, object>();
            _path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            if (string.IsNullOrEmpty(_path))
            {
                _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AirHockey", "PlayerPrefs.txt");
            }
            if (!File.Exists(_path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(_path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[0]);
                string value = Unescape(parts[2]);
                switch (parts[1])
                {
                    case "i":
                        _values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "f":
                        _values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        _values[key] = value;
                        break;
                }
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    result.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
                }
                else
                {
                    result.Append(s[i]);
                }
            }
            return result.ToString();
        }
    }
}
