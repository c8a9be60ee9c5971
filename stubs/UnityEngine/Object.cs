// Stand-in for the Unity engine (UnityEngine); renders nothing.
namespace UnityEngine
{
	/// <summary>Base of everything the engine owns; reads as null once destroyed.</summary>
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static void Destroy(Object obj){
			Engine.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj){
			// Only a GameObject argument is marked here; Unity also takes a component and then
			// keeps that component's whole object.
			GameObject go = obj as GameObject;
			if(go != null){
				go.dontDestroyOnLoad = true;
			}
		}

		public static Object Instantiate(Object original){
			GameObject go = original as GameObject;
			// Only prefabs from Resources.Load can be cloned here, while Unity's Instantiate
			// copies any object.
			if(go == null || go.template == null){
				throw new System.NotSupportedException("Instantiate takes a prefab from Resources.Load");
			}
			return Prefab.Instantiate(go);
		}

		static bool IsAlive(Object obj){
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static implicit operator bool(Object obj){
			return IsAlive(obj);
		}

		public static bool operator ==(Object a, Object b){
			if(!IsAlive(a) || !IsAlive(b)){
				return !IsAlive(a) && !IsAlive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}

		public override bool Equals(object other){
			Object obj = other as Object;
			if(ReferenceEquals(obj, null) && other != null){
				return false;
			}
			return this == obj;
		}

		public override int GetHashCode(){
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}
	}
}
