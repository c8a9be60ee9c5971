/*
 * Shows the racer's place as an ordinal and pops it in when it changes. Set enlarges the text to
 * 1.5 times its base scale and enables the component. Update eases it back over 0.5 seconds, then
 * disables itself so it stops running until the next change.
 */
using UnityEngine;

public class PositionDisplay : MonoBehaviour {

	public TextMesh display;

	private Vector3 baseScale;
	private Vector3 fromScale;
    private int currentPosition = -1;

	private float currentTime;
	private float time = 0.5f;

    public void Init (int positionCount) {
        baseScale = transform.localScale;
        fromScale = baseScale * 1.5f;

        // Starts by showing positionCount itself, which with one added in Set matches the last
        // place.
        display.text = Helper.IntToOrdinal(positionCount);
    }

    public void Set (int position) {
		if (currentPosition != position) {
			currentPosition = position;

			// Position is zero-based, so one is added before formatting.
			display.text = Helper.IntToOrdinal(currentPosition + 1);

			transform.localScale = fromScale;

			currentTime = 0;

			enabled = true;
		}
    }	

	public void Toggle (bool enable) {
		gameObject.SetActive (enable);
	}
	
	// Update is called once per frame
	void Update () {
		if (currentTime < time) {
			// The scale factor eases from 1.5 to 1 along a sine; halfway through it is 1.5 -
			// 0.5·(1 - cos(π/4)) ≈ 1.35.
			transform.localScale = baseScale * easeInSine (fromScale.x / baseScale.x, 1f, currentTime / time);
			currentTime += Time.deltaTime;
		} else {
			transform.localScale = baseScale;
			enabled = false;
		}
	}

	float easeInBack(float start, float end, float value){
		end -= start;
		value /= 1;
		var s = 1.70158f;
		return end * value * value * ((s + 1) * value - s) + start;	
	}

	float easeInCirc(float start, float end, float value){
		end -= start;
		return -end * (Mathf.Sqrt(1 - value * value) - 1) + start;
	}

	float easeInSine(float start, float end, float value){
		end -= start;
		return -end * Mathf.Cos(value/1 * (Mathf.PI/2)) + end + start;
	}
}
