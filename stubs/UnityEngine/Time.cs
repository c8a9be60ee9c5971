// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Frame time; the scaled clock stops while timeScale is 0.</summary>
	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		internal static float unscaledTime { get; private set; }

		static float scale = 1f;

		public static float timeScale {
			get { return scale; }
			set { scale = value; }
		}

		internal static void Advance(float dt){
			unscaledTime += dt;
			deltaTime = dt * scale;
			time += deltaTime;
		}

		internal static void Reset(){
			time = 0f;
			deltaTime = 0f;
			unscaledTime = 0f;
			scale = 1f;
		}
	}
}
