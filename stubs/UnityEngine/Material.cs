// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A material: colour, texture scale and float properties by name.</summary>
	public sealed class Material : Object {
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Color color { get; set; }
		public Vector2 mainTextureScale { get; set; }

		Material(){
			color = Color.white;
			mainTextureScale = Vector2.one;
		}

		public Material(Shader shader) : this(){
			if(shader != null){
				name = shader.name;
			}
		}

		public Material(Material source){
			name = source.name;
			color = source.color;
			mainTextureScale = source.mainTextureScale;
			floats = new Dictionary<string, float>(source.floats);
		}

		/// <summary>
		/// HasProperty is true only for names already given to SetFloat, unlike Unity, which asks
		/// the material's shader.
		/// </summary>
		public bool HasProperty(string propertyName){
			return floats.ContainsKey(propertyName);
		}

		public void SetFloat(string propertyName, float value){
			floats[propertyName] = value;
		}

		public float GetFloat(string propertyName){
			float value;
			floats.TryGetValue(propertyName, out value);
			return value;
		}
	}
}
