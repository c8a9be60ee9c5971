using UnityEngine;

/// <summary>
/// On release, sends methodToCall to control's GameObject by name, so private handlers are reached too.
/// </summary>
public class Button : Touchable
{
	public MonoBehaviour control;
	public string methodToCall;

	public override void OnTouchUp(){
		if(control != null)
			control.SendMessage(methodToCall);
	}
}
