// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Plays a clip: silent here, but it keeps its volume, clip and playing time.</summary>
	public sealed class AudioSource : Behaviour {
		float playStart;
		bool playing;

		public float volume { get; set; }
		public AudioClip clip { get; set; }

		public AudioSource(){
			volume = 1f;
		}

		public bool isPlaying {
			get { return playing && clip != null && Time.unscaledTime - playStart < clip.length; }
		}

		public void Play(){
			playing = true;
			playStart = Time.unscaledTime;
		}
	}
}
