// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>A scene load in progress (Application.LoadLevelAsync).</summary>
	public class AsyncOperation : YieldInstruction {
		internal float elapsed;

		public bool isDone { get; internal set; }

		public float progress {
			get { return isDone ? 1f : Mathf.Clamp(elapsed / Engine.AsyncLoadSeconds, 0f, 0.9f); }
		}
	}
}
