using UnityEngine;

/// <summary>
/// The seconds left until the next elimination, read from the track; it shows only in Elimination
/// races.
/// </summary>
public class EliminationCountdownDisplay : MonoBehaviour {

    public TextMesh display;

    public void Init () {
        gameObject.SetActive(TrackController.instance.mode == GameMode.Elimination);
    }

    void Update () {
        display.text = "Elimination in " + Mathf.CeilToInt(TrackController.instance.EliminationTimeLeft);
    }
}
