// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of the game's scripts: messages by name, coroutines and timed invokes.</summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine){
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName){
			MethodInfo method = Messages.Find(GetType(), methodName);
			if(method == null){
				throw new System.MissingMethodException(GetType().Name, methodName);
			}
			return StartCoroutine((IEnumerator)Messages.Call(this, method));
		}

		public void Invoke(string methodName, float time){
			Engine.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate){
			Engine.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke(){
			Engine.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName){
			Engine.CancelInvokes(this, methodName);
		}

		public bool IsInvoking(){
			return Engine.IsInvoking(this, null);
		}
	}
}
