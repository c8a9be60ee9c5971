// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A shader asset, known by name; nothing is compiled here.</summary>
	public sealed class Shader : Object {
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name){
			Shader shader;
			if(!shaders.TryGetValue(name, out shader)){
				shader = new Shader();
				shader.name = name;
				shaders[name] = shader;
			}
			return shader;
		}

		public static void WarmupAllShaders(){
			// Nothing is compiled on this host, so there is nothing to warm up.
		}
	}
}
