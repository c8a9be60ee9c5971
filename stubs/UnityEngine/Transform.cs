// Stand-in for the Unity engine (UnityEngine); renders nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Place in the hierarchy; world position is the sum of the local positions.</summary>
	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 scale = Vector3.one;
		Vector3 euler;

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 position {
			get {
				if(parentTransform == null){
					return localPos;
				}
				// Parent positions are simply added, so parent scale and rotation are ignored,
				// unlike Unity, which applies both.
				return parentTransform.position + localPos;
			}
			set {
				localPos = parentTransform == null ? value : value - parentTransform.position;
			}
		}

		public Vector3 localScale {
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 localEulerAngles {
			get { return euler; }
			set { euler = value; }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index){
			return children[index];
		}

		public Transform Find(string name){
			Transform current = this;
			foreach(string part in name.Split('/')){
				Transform next = null;
				foreach(Transform child in current.children){
					if(child.gameObject.name == part){
						next = child;
						break;
					}
				}
				if(next == null){
					return null;
				}
				current = next;
			}
			return current;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle){
			// Euler angles are summed and never wrapped, unlike Unity, which composes rotations
			// and reports angles between 0 and 360.
			localEulerAngles = euler + new Vector3(xAngle, yAngle, zAngle);
		}

		void SetParent(Transform value){
			if((object)value == (object)parentTransform){
				return;
			}
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			Vector3 world = position;
			if(parentTransform != null){
				parentTransform.children.Remove(this);
			}else if(!go.isAsset){
				Engine.roots.Remove(go);
			}
			parentTransform = value;
			if(value != null){
				value.children.Add(this);
			}else if(!go.isAsset){
				Engine.roots.Add(go);
			}
			position = world;
			Engine.HierarchyChanged(go, was);
		}
	}
}
