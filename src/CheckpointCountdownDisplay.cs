using UnityEngine;

/// <summary>
/// The checkpoint countdown of the HUD; nothing drives it yet.
/// </summary>
public class CheckpointCountdownDisplay : MonoBehaviour {
}
