/*
 * Builds scene content from slash-separated paths: Obj walks each name, taking the last root with
 * that name or the child found by Transform.Find, and creates any missing object under the one
 * before. The same path therefore always yields the same object, so Add, Text and Btn can stack
 * several components on one object. Btn wires a button to a handler name and adds a Label text
 * only when a label is given.
 */
using UnityEngine;

/// <summary>
/// What Unity's scene files hold, built in code: objects at paths, their components and texts.
/// </summary>
public static class SceneBuilder
{
	public static GameObject Obj(string path){
		GameObject found = null;
		Transform parent = null;
		foreach(string name in path.Split('/')){
			found = null;
			if(parent == null){
				foreach(GameObject root in Engine.Roots){
					if(root.name == name){
						found = root;
					}
				}
			}else{
				Transform child = parent.Find(name);
				if(child != null){
					found = child.gameObject;
				}
			}
			if(found == null){
				found = new GameObject(name);
				found.transform.parent = parent;
			}
			parent = found.transform;
		}
		return found;
	}

	public static T Add<T>(string path) where T : Component {
		return Obj(path).AddComponent<T>();
	}

	public static TextMesh Text(string path, string text){
		TextMesh mesh = Add<TextMesh>(path);
		mesh.text = text;
		return mesh;
	}

	public static T Btn<T>(string path, MonoBehaviour control, string methodToCall, string label) where T : Button {
		T button = Add<T>(path);
		button.control = control;
		button.methodToCall = methodToCall;
		if(label != null){
			Text(path + "/Label", label);
		}
		return button;
	}
}
