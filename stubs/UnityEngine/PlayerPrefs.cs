// Stand-in for the engine's PlayerPrefs: typed key/value settings kept as JSON in
// <Application.persistentDataPath>/PlayerPrefs.json. Read lazily on first use (again after the host
// sets the data path); every change is written at once, so nothing is lost if the run stops.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// One map per type, as a key read with the wrong type gives the default.
		class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store_;
		static string loadedFrom_;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Store Data
		{
			get
			{
				string path = FilePath;
				if (store_ == null || loadedFrom_ != path)
				{
					store_ = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
					loadedFrom_ = path;
				}
				return store_;
			}
		}

		/// <summary>The settings are read from the file again at their next use.</summary>
		internal static void Forget()
		{
			store_ = null;
		}

		static void Put<T>(Dictionary<string, T> map, string key, T value)
		{
			DeleteFrom(key);
			map[key] = value;
			Save();
		}

		static void DeleteFrom(string key)
		{
			Data.Ints.Remove(key);
			Data.Floats.Remove(key);
			Data.Strings.Remove(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Put(Data.Ints, key, value);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Data.Floats.TryGetValue(key, out float v) ? v : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Put(Data.Floats, key, value);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Put(Data.Strings, key, value);
		}

		public static bool HasKey(string key)
		{
			return Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			DeleteFrom(key);
			Save();
		}

		public static void DeleteAll()
		{
			store_ = new Store();
			loadedFrom_ = FilePath;
			Save();
		}

		public static void Save()
		{
			Store data = Data;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
		}
	}
}
