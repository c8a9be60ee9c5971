using UnityEngine;

/// <summary>
/// Shown when the player finishes: the finishing position and a button back to the menu.
/// </summary>
public class RaceFinishedOverlay : MonoBehaviour {

    public TextMesh display;

    public void SetText (string text) {
        display.text = text;
    }

    public void Show (bool show) {
        gameObject.SetActive(show);
    }
}
