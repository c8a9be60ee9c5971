using UnityEngine;

/// <summary>
/// A dialog shown over the panes; a button inside may call Hide by name.
/// </summary>
public class Window : MonoBehaviour
{
	public void Show(){
		gameObject.SetActive(true);
	}

	public void Hide(){
		gameObject.SetActive(false);
	}

	public bool IsActive(){
		return gameObject.activeSelf;
	}
}
