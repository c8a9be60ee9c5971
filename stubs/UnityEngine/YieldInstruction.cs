// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Base of what a coroutine may yield to wait.</summary>
	public class YieldInstruction {
	}

	/// <summary>Resumes a coroutine at the end of the current frame.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction {
	}

	/// <summary>Resumes a coroutine after that much scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}
}
