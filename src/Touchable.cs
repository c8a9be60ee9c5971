using UnityEngine;

/// <summary>
/// Something the player can touch; the input layer calls these on the touched object.
/// </summary>
public class Touchable : MonoBehaviour
{
	public virtual void OnTouchDown(){
	}

	public virtual void OnTouchDrag(){
	}

	public virtual void OnTouchUp(){
	}
}
