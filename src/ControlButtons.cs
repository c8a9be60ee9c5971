using UnityEngine;

/// <summary>
/// The in-race driving controls, shown and hidden together.
/// </summary>
public class ControlButtons : MonoBehaviour {

    public void Toggle (bool enable) {
        gameObject.SetActive(enable);
    }
}
