/*
 * Shows the target drivetrain's speed as text in km/h or mph, with the unit read from Options when
 * a target is set.
 */
using UnityEngine;

public class SpeedDisplay : MonoBehaviour {

	public TextMesh display;
	public TextMesh unitsDisplay;
	private Drivetrain target;

	private bool isKMUnit = true;

	public void SetTarget (Drivetrain newTarget) {
		target = newTarget;
		isKMUnit = Options.SpeedUnits == SpeedDisplayUnits.KPH;
		unitsDisplay.text = isKMUnit ? "KMH" : "MPH";

		Refresh ();
	}
		
	public void Refresh () {
		// Example: a display speed of 50 gives 100 in KMH or 62 in MPH, with the cast cutting off
		// the fraction.
		int displayedValue = isKMUnit ? (int)(target.GetDisplaySpeed() * 2) : (int)(target.GetDisplaySpeed() * 2 / 1.609f);
		display.text = displayedValue.ToString ();
	}

}
