using UnityEngine;

/// <summary>
/// Something that follows several fingers; each call carries the finger's screen position.
/// </summary>
public class MultiTouchable : MonoBehaviour
{
	public virtual void OnTouchDown(Vector2 position){
	}

	public virtual void OnTouchDrag(Vector2 position){
	}

	public virtual void OnTouchUp(){
	}
}
