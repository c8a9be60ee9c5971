// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Random numbers: int ranges exclude the max.</summary>
	public static class Random {
		static System.Random source = new System.Random();

		public static int Range(int min, int max){
			return max <= min ? min : source.Next(min, max);
		}
	}
}
