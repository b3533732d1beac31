// Stands in for Unity's PlayerPrefs: typed values kept in memory and written to
// <persistentDataPath>/PlayerPrefs.json by Save() and when the application quits; read back on
// first use after Engine.Reset(). Not a renderer.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
		static Store store;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Store S => store ?? (store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store());
		internal static void Reload() => store = null;

		public static void SetInt(string key, int value) { Remove(key); S.ints[key] = value; }
		public static void SetFloat(string key, float value) { Remove(key); S.floats[key] = value; }
		public static void SetString(string key, string value) { Remove(key); S.strings[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => S.floats.TryGetValue(key, out var v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
		public static bool HasKey(string key) => S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
		public static void Save()
		{
			if (store != null) File.WriteAllText(FilePath, JsonConvert.SerializeObject(store));
		}
		static void Remove(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }
	}
}
