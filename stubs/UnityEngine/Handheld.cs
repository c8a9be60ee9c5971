// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Phone-only features; this host has no movie player.</summary>
	public static class Handheld {
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode){
			return false;
		}
	}

	public enum FullScreenMovieControlMode {
		CancelOnInput
	}

	public enum FullScreenMovieScalingMode {
		AspectFill
	}
}
