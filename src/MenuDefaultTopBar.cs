/*
 * Top bar buttons that forward back and options taps to MenuControl.
 */
using UnityEngine;

public class MenuDefaultTopBar : MonoBehaviour
{
	public TextMesh label;

	void BackAction(){
		MenuControl.instance.GoBack();
	}

	void OptionsAction(){
		MenuControl.instance.ShowOptions();
	}
}
