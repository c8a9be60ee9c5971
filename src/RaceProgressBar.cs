using UnityEngine;

/// <summary>
/// A marker per racer; an eliminated racer's marker is hidden.
/// </summary>
public class RaceProgressBar : MonoBehaviour {

    public GameObject[] markers = new GameObject[0];

    public void RemoveRacer (int id) {
        if (id < markers.Length)
            markers[id].SetActive(false);
    }
}
