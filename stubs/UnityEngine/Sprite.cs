// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>A sprite asset: a blank named placeholder here.</summary>
	public sealed class Sprite : Object {
	}
}
