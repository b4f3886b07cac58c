// A stand-in for the Unity engine (not Unity): PlayerPrefs, kept in memory and in PlayerPrefs.txt (JSON) under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store s_store;
		static string s_loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Store Prefs
		{
			get
			{
				string path = FilePath;
				if (s_store == null || s_loadedFrom != path)
				{
					s_loadedFrom = path;
					s_store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : null;
					if (s_store == null) s_store = new Store();
				}
				return s_store;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Prefs.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Prefs.strings.TryGetValue(key, out v) ? v : defaultValue; }

		/// <summary>
		/// Every set writes the whole store to disk at once. Unity keeps changes in memory and
		/// writes them on Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { DeleteKey(key, false); Prefs.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { DeleteKey(key, false); Prefs.strings[key] = value ?? ""; Save(); }

		public static bool HasKey(string key)
		{
			Store s = Prefs;
			return s.ints.ContainsKey(key) || s.floats.ContainsKey(key) || s.strings.ContainsKey(key);
		}

		static void DeleteKey(string key, bool save)
		{
			Store s = Prefs;
			s.ints.Remove(key); s.floats.Remove(key); s.strings.Remove(key);
			if (save) Save();
		}

		public static void Save()
		{
			Store s = Prefs;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(s, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
		}

		internal static void Reset()
		{
			string path = FilePath;
			if (File.Exists(path)) File.Delete(path);
			s_store = new Store();
			s_loadedFrom = path;
		}
	}
}
