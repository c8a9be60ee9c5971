using UnityEngine;

/// <summary>
/// The HUD's place for a checkpoint countdown; it has no behaviour and shows nothing.
/// </summary>
public class CheckpointCountdownDisplay : MonoBehaviour {
}
