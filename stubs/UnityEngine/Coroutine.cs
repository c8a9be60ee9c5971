// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal bool done;
		internal bool atEndOfFrame;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		int resumeFrame;
		float resumeTime;
		Coroutine waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine){
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool IsReady(){
			if(done || atEndOfFrame){
				return false;
			}
			if(waitingFor is WaitForSeconds){
				return Time.time + Engine.TimerTolerance >= resumeTime;
			}
			AsyncOperation operation = waitingFor as AsyncOperation;
			if(operation != null){
				return operation.isDone;
			}
			Coroutine other = waitingFor as Coroutine;
			if(other != null){
				return other.done;
			}
			return Engine.frameCount >= resumeFrame;
		}

		internal void Step(){
			atEndOfFrame = false;
			while(!done){
				IEnumerator top = stack.Peek();
				bool more = top.MoveNext();
				if(done){
					return;
				}
				if(!more){
					stack.Pop();
					if(stack.Count == 0){
						Finish();
					}
					continue;
				}
				object yielded = top.Current;
				IEnumerator nested = yielded as IEnumerator;
				if(nested != null){
					stack.Push(nested);
					continue;
				}
				Wait(yielded);
				return;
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
			stack.Clear();
		}

		void Finish(){
			done = true;
			stack.Clear();
			if(waiter != null && !waiter.done && waiter.waitingFor == this){
				Coroutine resumed = waiter;
				waiter = null;
				resumed.Step();
			}
		}
	}
}
