// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>What the device offers: no accelerometer on this host.</summary>
	public static class SystemInfo {
		public static bool supportsAccelerometer {
			get { return false; }
		}
	}
}
