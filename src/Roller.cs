using UnityEngine;

/// <summary>
/// Turns a press and drag on the screen (pixels) into a scroll of its content in world units.
/// </summary>
public abstract class Roller : MonoBehaviour
{
	Vector2 lastPosition;
	protected bool isDragging;

	public virtual void Pressed(Vector2 position){
		lastPosition = position;
		isDragging = true;
	}

	public virtual void Dragged(Vector2 position){
		if(!isDragging)
			return;
		float unitsPerPixel = Device.UIRange * 2 / Screen.width;
		Vector2 diff = position - lastPosition;
		lastPosition = position;
		Scroll(diff.x * unitsPerPixel, diff.y * unitsPerPixel);
	}

	public virtual void Released(){
		isDragging = false;
	}

	protected abstract void Scroll(float deltaX, float deltaY);
}
