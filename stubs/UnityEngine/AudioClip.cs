// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>A sound asset: a named placeholder with a length in seconds.</summary>
	public sealed class AudioClip : Object {
		public float length { get; private set; }

		public AudioClip(){
		}

		/// <summary>For the host: a blank clip of that name and length.</summary>
		public AudioClip(string name, float length){
			this.name = name;
			this.length = length;
		}
	}
}
