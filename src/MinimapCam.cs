using UnityEngine;

/// <summary>
/// The minimap camera. The HUD never enables the minimap, so it renders nothing.
/// </summary>
public class MinimapCam : MonoBehaviour {

    public static MinimapCam Create () {
        return new GameObject("MinimapCam").AddComponent<MinimapCam>();
    }
}
