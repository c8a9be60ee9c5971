using UnityEngine;

/// <summary>
/// What the device offers: screen proportions, network, accelerometer.
/// </summary>
public static class Device {

    /// <summary>
    /// Half the visible UI width in world units: the screen's aspect, for a UI camera whose
    /// half-height is 1 (1.7777778 at 16:9).
    /// </summary>
    public static float UIRange {
        get {
            return Screen.width / (float)Screen.height;
        }
    }

    public static bool IsConnected() {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool CanTilt() {
        return SystemInfo.supportsAccelerometer;
    }
}
