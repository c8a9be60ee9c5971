// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Values of Screen.sleepTimeout.</summary>
	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}
}
