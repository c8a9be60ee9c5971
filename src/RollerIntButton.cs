/*
 * Forwards every press, drag and release to the roller. On release it reports a tap on id to the
 * receiver only if the pointer stayed inside a small deadzone and less than half a second passed.
 */
using UnityEngine;

public class RollerIntButton : Touchable
{
	public Roller roller;
	public IIntButtonReceiver receiver;
	public int id;
	private float deadzoneLength = 5f;
	private float pressedTime = 0f;
	private bool hasLeftDeadzone;
	private Vector2 initialInput;

	private void Awake()
	{
		// Converts 5 pixels to a fraction of screen height, then squares it for squared-magnitude
		// tests. At 1000 pixels high the limit is 0.000025, so a 6-pixel vertical move leaves the
		// deadzone and a 5-pixel move does not.
		deadzoneLength /= Screen.height;	
		deadzoneLength *= deadzoneLength;
	}
	
	public override void OnTouchDown()
	{
		roller.Pressed(Input.mousePosition);		
		initialInput = Input.mousePosition;
		pressedTime = Time.time;
		hasLeftDeadzone = false;
	}
	
	public override void OnTouchDrag()
	{
		if (!hasLeftDeadzone)
		{
			Vector2 diff = (Vector2)Input.mousePosition - initialInput;
			Vector2 normalized = new Vector2(diff.x/Screen.width, diff.y/Screen.height);		
			if (Vector2.SqrMagnitude(normalized) > deadzoneLength)
			{
				hasLeftDeadzone = true;
			}
		}
		roller.Dragged(Input.mousePosition);
	}
	
	public override void OnTouchUp()
	{
		if (!hasLeftDeadzone && Time.time - pressedTime < 0.5f)
		{
			receiver.ButtonPressed(id);
		}
		roller.Released();
	}
}
