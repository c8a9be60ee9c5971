using UnityEngine;

/// <summary>
/// A car's drivetrain as the HUD sees it: the speed the physics last reported.
/// </summary>
public class Drivetrain : MonoBehaviour {

    private float speed;

    public void SetSpeed (float speed) {
        this.speed = speed;
    }

    public float GetDisplaySpeed () {
        return speed;
    }
}
