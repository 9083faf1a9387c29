// Stands in for part of Unity: PlayerPrefs, kept in memory and in a file that the host names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>Called by the host: reads the values saved in the file, and writes there on Save.</summary>
		public static void useFile(string path) {
			file = path;
			values.Clear();
			if (!File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t');
				string key = Uri.UnescapeDataString(parts[1]);
				if (parts[0] == "i") {
					values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				} else if (parts[0] == "f") {
					values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
				} else {
					values[key] = Uri.UnescapeDataString(parts[2]);
				}
			}
		}

		/// <summary>
		/// Values reach the file only here, unlike Unity, which also writes them when the
		/// application quits.
		/// </summary>
		public static void Save() {
			if (file == null) {
				return;
			}
			File.WriteAllLines(file, values.Select(pair => (pair.Value is int ? "i" : pair.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(pair.Key) + "\t"
				+ (pair.Value is string ? Uri.EscapeDataString((string)pair.Value) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture))));
		}

		static T get<T>(string key, T defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return get(key, defaultValue);
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			return get(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue = "") {
			return get(key, defaultValue);
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			values.Remove(key);
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}
}
