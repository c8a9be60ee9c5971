// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>A renderer showing a sprite.</summary>
	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
	}
}
