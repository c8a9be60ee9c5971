// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Loads prefabs from Resources/&lt;path&gt;.json next to the program.</summary>
	public static class Resources {
		static Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

		public static Object Load(string path){
			GameObject prefab;
			if(loaded.TryGetValue(path, out prefab)){
				return prefab;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if(!File.Exists(file)){
				return null;
			}
			prefab = Prefab.LoadAsset(File.ReadAllText(file), Path.GetFileName(path));
			loaded[path] = prefab;
			return prefab;
		}

		internal static void Reset(){
			loaded.Clear();
		}
	}
}
