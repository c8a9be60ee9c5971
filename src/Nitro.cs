using UnityEngine;

/// <summary>
/// A car's nitro: full tanks at the start, burnt while its input asks for nitro.
/// </summary>
public class Nitro : MonoBehaviour {

    public float secondsPerTank = 3f;
    public bool on;
    public SwipeControl input;

    private float fill = 1f;
    private int tankCount;

    public int TankCount {
        get { return tankCount; }
        set { tankCount = value; }
    }

    public float FillPercent {
        get { return fill; }
    }

    void Update () {
        on = input != null && input.nitro && fill > 0 && TankCount > 0;
        if (on)
            fill = Mathf.Clamp01(fill - Time.deltaTime / (secondsPerTank * TankCount));
    }
}
