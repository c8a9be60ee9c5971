// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: scenes, the frame loop, destruction and Unity's messages.</summary>
	public static class Engine {
		/// <summary>
		/// Every LoadLevelAsync in this stub takes this fixed half second of frame time, whatever
		/// the scene, whereas in Unity the time depends on the real load.
		/// </summary>
		internal const float AsyncLoadSeconds = 0.5f;
		// Timers due within this much of the clock count as due, so float rounding of the summed
		// frame times cannot push a 0.5 s timer one frame later.
		internal const float TimerTolerance = 0.0001f;

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static bool buildingAsset;
		internal static int frameCount;

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invocations = new List<Invocation>();
		static List<Object> destroyQueue = new List<Object>();
		static List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static int deferDepth;
		static string pendingLevel;
		static AsyncOperation pendingOperation;

		public static bool QuitRequested { get; internal set; }

		public static List<GameObject> Roots {
			get { return new List<GameObject>(roots); }
		}

		public static void RegisterScene(string name, Action build){
			scenes[name] = build;
		}

		public static void LoadScene(string name){
			if(!scenes.ContainsKey(name)){
				throw new ArgumentException("No scene registered as " + name);
			}
			foreach(GameObject root in roots.ToArray()){
				if(!root.dontDestroyOnLoad){
					DestroyNow(root);
				}
			}
			BeginDefer();
			scenes[name]();
			EndDefer();
		}

		public static void Run(float seconds){
			int frames = Math.Max(1, (int)Math.Ceiling(seconds * 30f - 0.001f));
			for(int i = 0; i < frames; i++){
				Frame(1f / 30f);
			}
		}

		public static void Frame(float deltaTime){
			frameCount++;
			Time.Advance(deltaTime);
			Input.BeginFrame();
			if(pendingOperation != null){
				pendingOperation.elapsed += deltaTime;
			}
			for(int i = 0; i < behaviours.Count; i++){
				if(!behaviours[i].started && behaviours[i].awoken && IsRunning(behaviours[i])){
					Start(behaviours[i]);
				}
			}
			// This stub sends only Update in each frame, whereas Unity also sends FixedUpdate and
			// LateUpdate.
			foreach(MonoBehaviour behaviour in behaviours.ToArray()){
				if(behaviour.started && IsRunning(behaviour)){
					Messages.Send(behaviour, "Update");
				}
			}
			foreach(Coroutine routine in coroutines.ToArray()){
				if(routine.IsReady()){
					routine.Step();
				}
			}
			RunInvokes();
			foreach(Coroutine routine in coroutines.ToArray()){
				if(routine.atEndOfFrame && !routine.done){
					routine.Step();
				}
			}
			coroutines.RemoveAll(IsDone);
			while(destroyQueue.Count > 0){
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach(Object obj in batch){
					DestroyNow(obj);
				}
			}
			Input.EndFrame();
			if(pendingLevel != null && (pendingOperation == null || pendingOperation.elapsed >= AsyncLoadSeconds)){
				string level = pendingLevel;
				AsyncOperation operation = pendingOperation;
				pendingLevel = null;
				pendingOperation = null;
				LoadScene(level);
				if(operation != null){
					operation.isDone = true;
				}
			}
		}

		public static string PathOf(GameObject obj){
			Transform parent = obj.transform.parentTransform;
			return parent == null ? obj.name : PathOf(parent.gameObject) + "/" + obj.name;
		}

		/// <summary>The app goes to the background (true) or comes back (false).</summary>
		public static void ApplicationPause(bool paused){
			foreach(MonoBehaviour behaviour in behaviours.ToArray()){
				if(behaviour.awoken && IsRunning(behaviour)){
					Messages.Send(behaviour, "OnApplicationPause", paused);
				}
			}
		}

		public static void Reset(){
			foreach(GameObject root in roots){
				foreach(GameObject obj in Subtree(root, false)){
					obj.destroyed = true;
					foreach(Component component in obj.components){
						component.destroyed = true;
					}
				}
			}
			roots.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invocations.Clear();
			destroyQueue.Clear();
			deferred.Clear();
			scenes.Clear();
			deferDepth = 0;
			frameCount = 0;
			buildingAsset = false;
			pendingLevel = null;
			pendingOperation = null;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			Resources.Reset();
		}

		internal static void RequestLoad(string name, AsyncOperation operation){
			pendingLevel = name;
			pendingOperation = operation;
		}

		internal static void BeginDefer(){
			deferDepth++;
		}

		internal static void EndDefer(){
			deferDepth--;
			while(deferDepth == 0 && deferred.Count > 0){
				MonoBehaviour[] batch = deferred.ToArray();
				deferred.Clear();
				foreach(MonoBehaviour behaviour in batch){
					if(!behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy){
						Awake(behaviour);
					}
				}
			}
		}

		internal static void Added(MonoBehaviour behaviour){
			behaviours.Add(behaviour);
			if(deferDepth > 0){
				deferred.Add(behaviour);
			}else if(behaviour.gameObject.activeInHierarchy){
				Awake(behaviour);
			}
		}

		/// <summary>
		/// This stub sends only Awake when a behaviour wakes, whereas Unity follows Awake with
		/// OnEnable for an enabled behaviour on an active object.
		/// </summary>
		static void Awake(MonoBehaviour behaviour){
			behaviour.awoken = true;
			Messages.Send(behaviour, "Awake");
		}

		static void Start(MonoBehaviour behaviour){
			behaviour.started = true;
			Messages.Send(behaviour, "Start");
		}

		static bool IsRunning(MonoBehaviour behaviour){
			return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		// Messages for obj's subtree after obj was (de)activated or moved to a parent of another state.
		internal static void HierarchyChanged(GameObject obj, bool wasActive){
			if(obj.isAsset || obj.destroyed || wasActive == obj.activeInHierarchy){
				return;
			}
			foreach(MonoBehaviour behaviour in Behaviours(Subtree(obj, true))){
				if(wasActive){
					StopCoroutines(behaviour);
					if(behaviour.awoken && behaviour.enabled){
						Messages.Send(behaviour, "OnDisable");
					}
				}else if(!behaviour.awoken && deferDepth == 0){
					Awake(behaviour);
				}
			}
		}

		internal static List<GameObject> Subtree(GameObject obj, bool activeOnly){
			List<GameObject> found = new List<GameObject>();
			found.Add(obj);
			for(int i = 0; i < found.Count; i++){
				foreach(Transform child in found[i].transform.children){
					if(!activeOnly || child.gameObject.activeSelf){
						found.Add(child.gameObject);
					}
				}
			}
			return found;
		}

		static List<MonoBehaviour> Behaviours(List<GameObject> objects){
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach(GameObject obj in objects){
				foreach(Component component in obj.components){
					MonoBehaviour behaviour = component as MonoBehaviour;
					if(behaviour != null && !behaviour.destroyed){
						found.Add(behaviour);
					}
				}
			}
			return found;
		}

		internal static void QueueDestroy(Object obj){
			if(!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj)){
				destroyQueue.Add(obj);
			}
		}

		static void DestroyNow(Object obj){
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if(obj.destroyed){
				return;
			}else if(go != null){
				DestroyObject(go);
			}else if(component is Transform){
				Console.Error.WriteLine("Destroying the Transform of " + PathOf(component.gameObject) + " is not allowed");
			}else if(component != null){
				MonoBehaviour behaviour = component as MonoBehaviour;
				if(behaviour != null && behaviour.awoken){
					if(behaviour.enabled && behaviour.gameObject.activeInHierarchy){
						Messages.Send(behaviour, "OnDisable");
					}
					Messages.Send(behaviour, "OnDestroy");
				}
				component.gameObject.components.Remove(component);
				Forget(component);
			}else{
				obj.destroyed = true;
			}
		}

		// OnDisable for the active part of the subtree, then OnDestroy for every awoken behaviour in it.
		static void DestroyObject(GameObject go){
			List<GameObject> subtree = Subtree(go, false);
			if(go.activeInHierarchy){
				foreach(MonoBehaviour behaviour in Behaviours(Subtree(go, true))){
					if(behaviour.awoken && behaviour.enabled){
						Messages.Send(behaviour, "OnDisable");
					}
				}
			}
			foreach(MonoBehaviour behaviour in Behaviours(subtree)){
				if(behaviour.awoken){
					Messages.Send(behaviour, "OnDestroy");
				}
			}
			if(go.transform.parentTransform != null){
				go.transform.parentTransform.children.Remove(go.transform);
			}else{
				roots.Remove(go);
			}
			foreach(GameObject obj in subtree){
				obj.destroyed = true;
				foreach(Component component in obj.components){
					Forget(component);
				}
			}
		}

		static void Forget(Component component){
			component.destroyed = true;
			MonoBehaviour behaviour = component as MonoBehaviour;
			if(behaviour != null){
				behaviours.Remove(behaviour);
				deferred.Remove(behaviour);
				StopCoroutines(behaviour);
				CancelInvokes(behaviour, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine){
			if(routine == null){
				throw new ArgumentNullException("routine");
			}
			Coroutine coroutine = new Coroutine(owner, routine);
			if(owner.destroyed || !owner.gameObject.activeInHierarchy){
				Console.Error.WriteLine("Coroutine couldn't be started because " + PathOf(owner.gameObject) + " is inactive");
				coroutine.Stop();
				return coroutine;
			}
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner){
			foreach(Coroutine coroutine in coroutines){
				if(ReferenceEquals(coroutine.owner, owner)){
					coroutine.Stop();
				}
			}
		}

		static bool IsDone(Coroutine coroutine){
			return coroutine.done;
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay, float repeatRate){
			Invocation invocation = new Invocation();
			invocation.owner = owner;
			invocation.methodName = methodName;
			invocation.time = Time.time + delay;
			invocation.repeatRate = repeatRate;
			invocations.Add(invocation);
		}

		internal static void CancelInvokes(MonoBehaviour owner, string methodName){
			foreach(Invocation invocation in invocations){
				if(invocation.Matches(owner, methodName)){
					invocation.cancelled = true;
				}
			}
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName){
			foreach(Invocation invocation in invocations){
				if(!invocation.cancelled && invocation.Matches(owner, methodName)){
					return true;
				}
			}
			return false;
		}

		// Due invokes run once a frame; a repeating one is then due repeatRate later.
		static void RunInvokes(){
			foreach(Invocation invocation in invocations.ToArray()){
				if(invocation.cancelled || Time.time + TimerTolerance < invocation.time){
					continue;
				}
				invocation.cancelled = invocation.repeatRate < 0f;
				invocation.time = invocation.repeatRate > 0f ? invocation.time + invocation.repeatRate : Time.time;
				MethodInfo method = Messages.Find(invocation.owner.GetType(), invocation.methodName);
				if(method == null){
					Console.Error.WriteLine("Trying to Invoke method: " + invocation.owner.GetType().Name + "." + invocation.methodName + " couldn't be called.");
					invocation.cancelled = true;
				}else{
					Messages.Call(invocation.owner, method);
				}
			}
			invocations.RemoveAll(IsCancelled);
		}

		static bool IsCancelled(Invocation invocation){
			return invocation.cancelled;
		}

		class Invocation {
			public MonoBehaviour owner;
			public string methodName;
			public float time;
			public float repeatRate;
			public bool cancelled;

			public bool Matches(MonoBehaviour behaviour, string name){
				return ReferenceEquals(owner, behaviour) && (name == null || methodName == name);
			}
		}
	}
}
