// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System.Collections;

namespace UnityEngine
{
	/// <summary>A running coroutine and what it waits for: a frame, the end of a frame, seconds or another coroutine.</summary>
	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal bool done;
		internal bool atEndOfFrame;
		IEnumerator routine;
		object waitingFor;
		int resumeFrame;
		float resumeTime;
		Coroutine waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine){
			this.owner = owner;
			this.routine = routine;
		}

		internal bool IsReady(){
			if(done || atEndOfFrame){
				return false;
			}
			if(waitingFor is WaitForSeconds){
				return Time.time + Engine.TimerTolerance >= resumeTime;
			}
			Coroutine other = waitingFor as Coroutine;
			if(other != null){
				return other.done;
			}
			return Engine.frameCount >= resumeFrame;
		}

		internal void Step(){
			atEndOfFrame = false;
			bool more = routine.MoveNext();
			if(done){
				return;
			}
			if(more){
				Wait(routine.Current);
			}else{
				Finish();
			}
		}

		void Wait(object yielded){
			waitingFor = yielded;
			resumeFrame = Engine.frameCount + 1;
			WaitForSeconds seconds = yielded as WaitForSeconds;
			if(seconds != null){
				resumeTime = Time.time + seconds.seconds;
			}
			atEndOfFrame = yielded is WaitForEndOfFrame;
			Coroutine other = yielded as Coroutine;
			if(other != null && !other.done){
				other.waiter = this;
			}
		}

		internal void Stop(){
			done = true;
		}

		void Finish(){
			Stop();
			if(waiter != null && !waiter.done && waiter.waitingFor == this){
				Coroutine resumed = waiter;
				waiter = null;
				resumed.Step();
			}
		}
	}
}
