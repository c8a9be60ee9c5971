// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Input as the host feeds it: the pointer position and keys pressed for one frame.</summary>
	public static class Input {
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyDown(KeyCode key){
			return down.Contains(key);
		}

		public static void PressKey(KeyCode key){
			pressed.Add(key);
		}

		internal static void BeginFrame(){
			down = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void EndFrame(){
			down.Clear();
		}

		internal static void Reset(){
			pressed.Clear();
			down.Clear();
		}
	}

	public enum KeyCode {
		Escape = 27
	}
}
