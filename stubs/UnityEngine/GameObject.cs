// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>An object of the scene: a name, an active flag, a Transform and components.</summary>
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad;
		internal bool isAsset;
		internal JsonElement? template;
		bool active = true;
		Transform tf;

		public GameObject(string name){
			this.name = name;
			isAsset = Engine.buildingAsset;
			tf = new Transform();
			tf.owner = this;
			components.Add(tf);
			if(!isAsset){
				Engine.roots.Add(this);
			}
		}

		public Transform transform {
			get { return tf; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get {
				for(Transform t = tf; t != null; t = t.parentTransform){
					if(!t.gameObject.active){
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Turning an object back on wakes only behaviours that never woke, and sends no OnEnable,
		/// whereas Unity sends OnEnable to each enabled behaviour that becomes active.
		/// </summary>
		public void SetActive(bool value){
			if(active == value){
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			Engine.HierarchyChanged(this, was);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type){
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if(behaviour != null && !isAsset){
				Engine.Added(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type){
			foreach(Component component in components){
				if(type.IsInstanceOfType(component)){
					return component;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			List<T> found = new List<T>();
			foreach(Component component in components){
				T typed = component as T;
				if(typed != null){
					found.Add(typed);
				}
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName){
			if(!activeInHierarchy){
				return;
			}
			bool received = false;
			foreach(Component component in components.ToArray()){
				MonoBehaviour behaviour = component as MonoBehaviour;
				if(behaviour != null && Messages.Send(behaviour, methodName)){
					received = true;
				}
			}
			if(!received){
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + Engine.PathOf(this));
			}
		}

		public static GameObject Find(string name){
			string[] path = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach(GameObject root in Engine.roots.ToArray()){
				GameObject found = path.Length == 1 ? FindByName(root, path[0]) : null;
				if(path.Length == 2 && root.active && root.name == path[0] && root.tf.Find(path[1]) != null){
					found = root.tf.Find(path[1]).gameObject;
				}
				if(found != null && found.activeInHierarchy){
					return found;
				}
			}
			return null;
		}

		static GameObject FindByName(GameObject obj, string name){
			if(!obj.active || obj.name == name){
				return obj.active ? obj : null;
			}
			foreach(Transform child in obj.tf.children){
				GameObject found = FindByName(child.gameObject, name);
				if(found != null){
					return found;
				}
			}
			return null;
		}
	}
}
