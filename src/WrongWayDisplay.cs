/*
 * Flashes the wrong-way text by switching its alpha between 0.5 and 1 every second once started;
 * Toggle shows or hides it.
 */
using UnityEngine;

public class WrongWayDisplay : MonoBehaviour {

	public TextMesh display;

	private bool even;

	void Start () {

		// The first tick comes after one second, then one follows every second.
		this.InvokeRepeating (Tick, 1, 1);
	}


	private void Tick () {

		var col = display.color;

		col.a = even ? 0.5f : 1f;

		even = !even;

		display.color = col;
	}

	public void Toggle (bool enable) {
		gameObject.SetActive (enable);
	}
}
