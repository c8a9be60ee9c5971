using System.Collections;
using UnityEngine;

/// <summary>
/// Counts down to the start (3, 2, 1, GO), then lets the GameController start the race.
/// </summary>
public class RaceStartCountdown : MonoBehaviour {

    public TextMesh display;

    public void Init () {
        display.gameObject.SetActive(false);
    }

    public void Play (int seconds) {
        display.gameObject.SetActive(true);
        StartCoroutine(Count(seconds));
    }

    private IEnumerator Count (int seconds) {
        for (int i = seconds; i > 0; i--) {
            display.text = i.ToString();
            yield return new WaitForSeconds(1);
        }

        display.text = "GO";
        GameController.instance.CountdownFinished();

        yield return new WaitForSeconds(1);
        display.gameObject.SetActive(false);
    }
}
