using UnityEngine;

/// <summary>
/// The elimination countdown; it shows only in Elimination races.
/// </summary>
public class EliminationCountdownDisplay : MonoBehaviour {

    public void Init () {
        gameObject.SetActive(TrackController.instance.mode == GameMode.Elimination);
    }
}
