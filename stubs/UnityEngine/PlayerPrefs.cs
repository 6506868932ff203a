// Stand-in for UnityEngine's PlayerPrefs: kept in prefs.txt under Application.persistentDataPath, written at each change (Unity 4 API as the game's scripts call it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string readFrom;

		// A line per key: key, tab, i (int) or s (string) and the value; both escaped so no tab or line end remains.
		static Dictionary<string, object> prefs
		{
			get
			{
				if (readFrom == Application.persistentDataPath) return values;
				readFrom = Application.persistentDataPath;
				values.Clear();
				string file = Path.Combine(readFrom, "prefs.txt");
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] parts = line.Split('\t');
						if (parts.Length < 2) continue;
						string value = Regex.Unescape(parts[1].Substring(1));
						values[Regex.Unescape(parts[0])] = parts[1][0] == 'i' ? int.Parse(value, CultureInfo.InvariantCulture) : (object)value;
					}
				return values;
			}
		}

		static void set(string key, object value)
		{
			prefs[key] = value;
			save();
		}

		static T get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value); }
		public static int GetInt(string key, int defaultValue) { return get(key, defaultValue); }
		public static string GetString(string key) { return get(key, ""); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }

		static void save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in prefs)
				lines.Add(Regex.Escape(pair.Key) + "\t" + (pair.Value is int ? "i" : "s") + Regex.Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
			Directory.CreateDirectory(readFrom);
			File.WriteAllLines(Path.Combine(readFrom, "prefs.txt"), lines);
		}
	}
}
