using UnityEngine;

/// <summary>
/// Keeps and shows the gold picked up during the race.
/// </summary>
public class CollectedGoldDisplay : MonoBehaviour {

    public TextMesh display;

    private int collected;

    public int Collected {
        get { return collected; }
    }

    public void Refresh () {
        display.text = "Gold " + collected;
    }

    public void AddCollected (int gold) {
        collected += gold;
        Refresh();
    }
}
