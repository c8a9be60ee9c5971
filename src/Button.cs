using UnityEngine;

/// <summary>
/// On release, calls methodToCall on control by name, so private handlers are reached too.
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
