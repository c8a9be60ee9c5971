namespace UnityEngine
{
	/// <summary>A sound asset: a named placeholder with a length in seconds.</summary>
	public sealed class AudioClip : Object {
		public float length { get; private set; }
	}
}
