// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>A texture asset: a blank named placeholder here.</summary>
	public class Texture : Object {
	}
}
