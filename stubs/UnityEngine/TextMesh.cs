// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>A text shown in the world; the host prints it.</summary>
	public sealed class TextMesh : Component {
		public string text { get; set; }
		public Color color { get; set; }

		public TextMesh(){
			text = "";
			color = Color.white;
		}
	}
}
