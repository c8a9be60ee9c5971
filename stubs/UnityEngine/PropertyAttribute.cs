// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Base of the inspector's field attributes; they have no effect here.</summary>
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : System.Attribute {
	}

	/// <summary>An inspector heading above a field.</summary>
	[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute {
		public HeaderAttribute(string header){
		}
	}
}
