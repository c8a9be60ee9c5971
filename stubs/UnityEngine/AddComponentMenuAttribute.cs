// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Where the editor lists a script; no effect here.</summary>
	public sealed class AddComponentMenuAttribute : System.Attribute {
		public AddComponentMenuAttribute(string menuName){
		}
	}
}
