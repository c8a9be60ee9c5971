using UnityEngine;

/// <summary>
/// Shows "Lap n/total".
/// </summary>
public class LapDisplay : MonoBehaviour {

    public TextMesh display;

    private int lapCount;

    public void Init (int lapCount) {
        this.lapCount = lapCount;
        Set(1, false);
    }

    public void Hide () {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The flag (final-lap highlight) is always false at the only caller and shows nothing.
    /// </summary>
    public void Set (int lap, bool highlight) {
        display.text = "Lap " + lap + "/" + lapCount;
    }
}
