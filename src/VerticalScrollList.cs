using UnityEngine;

/// <summary>
/// Stacks elements downwards under tf; dragging scrolls them up by at most what exceeds
/// visibleHeight.
/// </summary>
public class VerticalScrollList : Roller
{
	public Transform tf;
	public float visibleHeight = 2F;
	float top;
	float length;
	float end;

	public void Init(){
		if(tf == null)
			tf = transform;
		top = tf.localPosition.y;
		length = 0;
		end = 0;
	}

	public void AddElement(Transform element, float height){
		element.parent = tf;
		element.localPosition = new Vector3(0, -length, 0);
		length += height;
	}

	public void RefreshEnd(){
		end = length > visibleHeight ? length - visibleHeight : 0;
	}

	protected override void Scroll(float deltaX, float deltaY){
		tf.SetLocalPositionY(Mathf.Clamp(tf.localPosition.y + deltaY, top, top + end));
	}
}
