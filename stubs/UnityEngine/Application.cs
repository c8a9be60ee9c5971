// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>The running game: scene loading, quitting and the network state the host sets.</summary>
	public static class Application {
		static NetworkReachability reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		static ThreadPriority loadingPriority = ThreadPriority.BelowNormal;

		public static ThreadPriority backgroundLoadingPriority {
			get { return loadingPriority; }
			set { loadingPriority = value; }
		}

		/// <summary>
		/// This stub has a setter so the host can fake the network state, whereas Unity's property
		/// is read-only.
		/// </summary>
		public static NetworkReachability internetReachability {
			get { return reachability; }
			set { reachability = value; }
		}

		public static void LoadLevel(string name){
			Engine.RequestLoad(name, null);
		}

		public static AsyncOperation LoadLevelAsync(string name){
			AsyncOperation operation = new AsyncOperation();
			Engine.RequestLoad(name, operation);
			return operation;
		}

		public static void Quit(){
			Engine.QuitRequested = true;
		}

		internal static void Reset(){
			reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			loadingPriority = ThreadPriority.BelowNormal;
		}
	}

	public enum ThreadPriority {
		Low = 0,
		BelowNormal = 1
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaLocalAreaNetwork
	}
}
