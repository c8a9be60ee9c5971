using UnityEngine;

/// <summary>
/// One stat of the car details: its value against the max (or current HP against max HP) and a bar.
/// </summary>
public class CarStatBar : MonoBehaviour
{
	public TextMesh valueDisplay;
	public Transform bar;

	public void SetForActual(DataProperty prop, int current = -1){
		if(current >= 0)
			valueDisplay.text = prop.ParamToCurrentString(current);
		else
			valueDisplay.text = prop.CurrentToMaxString();
		bar.localScale = new Vector3(prop.Progress, 1F, 1F);
	}
}
