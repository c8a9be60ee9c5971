/*
 * Uses the same press-time input gate as the roller menu button: inputEnabled is read on press and
 * reused for drag and release, with no sound.
 */
using UnityEngine;

public class MenuRollerIntButton : RollerIntButton
{
	private bool isValidInput;
	
	public override void OnTouchDown()
	{
		isValidInput = MenuControl.inputEnabled;		
		if (isValidInput)
		{
			base.OnTouchDown();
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
