// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Draws the object with a material; reading material makes an instance copy, as in Unity.</summary>
	public class Renderer : Component {
		Material shared;
		bool instanced;

		public Material sharedMaterial {
			get { return shared; }
		}

		public Material material {
			get {
				if(!instanced){
					shared = shared == null ? new Material(Shader.Find("Default")) : new Material(shared);
					shared.name = shared.name + " (Instance)";
					instanced = true;
				}
				return shared;
			}
			set {
				shared = value;
				instanced = true;
			}
		}
	}
}
