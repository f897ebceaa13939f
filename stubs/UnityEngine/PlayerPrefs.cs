// Stand-in for UnityEngine.PlayerPrefs: a key/value file under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values != null) return s_values;
				Dictionary<string, object> values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length != 3) continue;
						string key = Unescape(p[1]), v = Unescape(p[2]);
						if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
						else values[key] = v;
					}
				return s_values = values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static T Get<T>(string key, T defaultValue)
		{
			lock (typeof(PlayerPrefs))
				return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}
		static void Set(string key, object value) { lock (typeof(PlayerPrefs)) Values[key] = value; }

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { lock (typeof(PlayerPrefs)) return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (typeof(PlayerPrefs)) Values.Remove(key); }

		public static void Save()
		{
			lock (typeof(PlayerPrefs))
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, object> p in Values)
				{
					string kind = p.Value is int ? "i" : p.Value is float ? "f" : "s";
					string v = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(p.Value, CultureInfo.InvariantCulture);
					sb.Append(kind).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(v)).Append('\n');
				}
				File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
			}
		}

		internal static void Reset() { lock (typeof(PlayerPrefs)) s_values = null; }
	}
}
