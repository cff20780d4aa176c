// Stand-in for the Unity engine: saved preferences in a plain key=value file, from the
// PLAYERPREFS_FILE environment variable or else ~/.playerprefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> load() {
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
			if (path != loadedFrom) {
				loadedFrom = path;
				values = new Dictionary<string, string>();
				if (File.Exists(path)) {
					foreach (string line in File.ReadAllLines(path)) {
						int at = line.IndexOf('=');
						if (at > 0) {
							values[line.Substring(0, at)] = line.Substring(at + 1);
						}
					}
				}
			}
			return values;
		}

		/// <summary>
		/// Each set rewrites the whole file at once, unlike Unity, which keeps changes in memory
		/// until PlayerPrefs.Save or a clean quit.
		/// </summary>
		static void set(string key, string value) {
			load()[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(loadedFrom, lines);
		}

		public static bool HasKey(string key) {
			return load().ContainsKey(key);
		}

		public static void SetInt(string key, int value) {
			set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key, int defaultValue) {
			string value;
			return load().TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value) {
			set(key, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key) {
			string value;
			return load().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0f;
		}
	}
}
