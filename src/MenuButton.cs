/*
 * Passes each touch event to the base button only while MenuControl.inputEnabled is true, checking
 * it again for every event, and plays the button sound on an accepted press.
 */
using UnityEngine;

public class MenuButton : Button
{
	public override void OnTouchUp()
	{
		if (MenuControl.inputEnabled)
		{
			base.OnTouchUp();
		}
	}
	
	public override void OnTouchDrag()
	{
		if (MenuControl.inputEnabled)
		{
			base.OnTouchDrag();
		}
	}
	
	public override void OnTouchDown()
	{	
		if (MenuControl.inputEnabled)
		{
			base.OnTouchDown();
			SFXManager.Instance.PlayButtonSound();
		}
		else
		{
		}
	}
}
