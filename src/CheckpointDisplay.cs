using UnityEngine;

/// <summary>
/// Shows the checkpoints the player has passed out of the race's total, read from the track.
/// </summary>
public class CheckpointDisplay : MonoBehaviour {

    public TextMesh display;

    private int total;

    public void Init (int total) {
        this.total = total;
    }

    public void Toggle (bool enable) {
        gameObject.SetActive(enable);
    }

    void Update () {
        display.text = "Checkpoint " + TrackController.instance.GetPassedCheckpoints(0) + "/" + total;
    }
}
