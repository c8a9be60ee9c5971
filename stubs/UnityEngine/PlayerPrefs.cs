// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Saved key-value pairs: read from a JSON file at first use, written on Save().
	/// The file is $PLAYERPREFS_PATH, or PlayerPrefs.json in the working folder.</summary>
	public static class PlayerPrefs {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static Values values;
		static string path;

		public static bool HasKey(string key){
			Values v = Store();
			return v.ints.ContainsKey(key) || v.floats.ContainsKey(key) || v.strings.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue){
			int value;
			return Store().ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value){
			DeleteKey(key);
			values.ints[key] = value;
		}

		public static float GetFloat(string key, float defaultValue){
			float value;
			return Store().floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetFloat(string key, float value){
			DeleteKey(key);
			values.floats[key] = value;
		}

		public static string GetString(string key){
			string value;
			return Store().strings.TryGetValue(key, out value) ? value : "";
		}

		public static void SetString(string key, string value){
			DeleteKey(key);
			values.strings[key] = value;
		}

		public static void DeleteKey(string key){
			Values v = Store();
			v.ints.Remove(key);
			v.floats.Remove(key);
			v.strings.Remove(key);
		}

		public static void Save(){
			Values v = Store();
			File.WriteAllText(path, JsonSerializer.Serialize(v, options));
		}

		internal static void Reset(){
			values = null;
		}

		static Values Store(){
			if(values == null){
				path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				if(string.IsNullOrEmpty(path)){
					path = "PlayerPrefs.json";
				}
				values = File.Exists(path) ? JsonSerializer.Deserialize<Values>(File.ReadAllText(path), options) : new Values();
			}
			return values;
		}

		class Values {
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}
	}
}
