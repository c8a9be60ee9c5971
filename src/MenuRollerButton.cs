/*
 * Checks MenuControl.inputEnabled once per press and applies that result to the drag and release
 * that follow, so each gesture is handled or dropped as a whole; accepted presses also play the
 * button sound.
 */
using UnityEngine;

public class MenuRollerButton : RollerButton
{
	private bool isValidInput;
	
	public override void OnTouchDown()
	{
		isValidInput = MenuControl.inputEnabled;		
		if (isValidInput)
		{
			base.OnTouchDown();
			SFXManager.Instance.PlayButtonSound();
		}
	}
	
	public override void OnTouchDrag()
	{
		if (isValidInput)
		{
			base.OnTouchDrag();
		}
	}
	
	public override void OnTouchUp()
	{
		if (isValidInput)
		{
			base.OnTouchUp();
		}
	}
}
