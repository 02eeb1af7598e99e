// Stands in for Unity's PlayerPrefs: int, float and string values kept in a text file and written
// through on every Set. The file is PlayerPrefs.FilePath: by default PlayerPrefs.txt in the folder
// named by the environment variable GAME_DATA_DIR, or in ./PlayerData under the working directory.
// Lines are "type<TAB>key<TAB>value" with tabs, newlines and backslashes escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static readonly string Folder = Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string dir && dir != ""
            ? Path.GetFullPath(dir) : Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");

        private static string path = Path.Combine(Folder, "PlayerPrefs.txt");
        private static Dictionary<string, object> values;

        // Setting it reads the values from the new file on the next access.
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                values = null;
            }
        }

        public static int GetInt(string key) { return Get(key) is int i ? i : 0; }
        public static float GetFloat(string key) { return Get(key) is float f ? f : 0f; }
        public static string GetString(string key) { return Get(key) as string ?? ""; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        private static object Get(string key)
        {
            Load();
            return values.TryGetValue(key, out object v) ? v : null;
        }

        private static void Set(string key, object value)
        {
            Load();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            // The whole file is rewritten on each Set. Unity keeps changes in memory and writes
            // them on Save or when the application quits.
            File.WriteAllLines(path, values.Select(p => Kind(p.Value) + "\t" + Escape(p.Key) + "\t" + Escape(Format(p.Value))));
        }

        private static void Load()
        {
            if (values != null)
                return;
            values = new Dictionary<string, object>();
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                string key = Unescape(parts[1]), text = Unescape(parts[2]);
                if (parts[0] == "int")
                    values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "float")
                    values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else
                    values[key] = text;
            }
        }

        private static string Kind(object v) { return v is int ? "int" : v is float ? "float" : "string"; }

        private static string Format(object v) { return Convert.ToString(v, CultureInfo.InvariantCulture); }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
