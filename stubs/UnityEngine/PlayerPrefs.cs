// Stand-in for Unity's engine: PlayerPrefs, kept in the file PlayerPrefs.txt under Application.persistentDataPath
// (a line a key: kind, tab, key, tab, value; written at each change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_values;

        private static string FilePath { get { return Application.persistentDataPath + "/PlayerPrefs.txt"; } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return s_values;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] f = line.Split('\t');
                    if (f.Length < 3) continue;
                    string v = Unescape(f[2]);
                    s_values[Unescape(f[1])] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                        : f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
                return s_values;
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each change rewrites the whole file at once. Unity keeps changes in memory until
        /// PlayerPrefs.Save or the application quits.
        /// </summary>
        private static void Set(string key, object value)
        {
            Values[key] = value;
            Write();
        }

        private static void Write()
        {
            var sb = new StringBuilder();
            foreach (var pair in Values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t')
                  .Append(Escape(System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Write();
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : "";
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        }
    }
}
