// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>The host's screen: 1920x1080.</summary>
	public static class Screen {
		public static int width {
			get { return 1920; }
		}

		public static int height {
			get { return 1080; }
		}

		public static int sleepTimeout { get; set; }
	}
}
