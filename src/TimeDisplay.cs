/*
 * Shows the race clock text and, only when canShowBestTime is set, a best-lap time that pops in
 * from twice the current scale over half a second.
 */
using UnityEngine;

public class TimeDisplay : MonoBehaviour {

    public TextMesh timeDisplay;
    public TextMesh bestLapTimeDisplay;

	public bool canShowBestTime;	

    public void SetTime(string timeString) {
        timeDisplay.text = timeString;
    }


    public void SetBestTime(string timeString) {
		if (canShowBestTime) {
			bestLapTimeDisplay.gameObject.SetActive(true);
			bestLapTimeDisplay.text = timeString;

			iTween.ScaleFrom (gameObject, transform.localScale * 2, 0.5f);
		}
    }
}
