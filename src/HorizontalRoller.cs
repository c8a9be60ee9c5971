using UnityEngine;

/// <summary>
/// Scrolls tf sideways; its local x stays between start and end (either may be the larger).
/// </summary>
public class HorizontalRoller : Roller
{
	public Transform tf;
	public float start;
	public float end;

	public virtual void Init(){
		if(tf == null)
			tf = transform;
	}

	public void MoveToStart(){
		tf.SetLocalPositionX(start);
	}

	public void MoveToEnd(){
		tf.SetLocalPositionX(end);
	}

	protected override void Scroll(float deltaX, float deltaY){
		float low = start < end ? start : end;
		float high = start < end ? end : start;
		tf.SetLocalPositionX(Mathf.Clamp(tf.localPosition.x + deltaX, low, high));
	}
}
