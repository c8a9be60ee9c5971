using UnityEngine;

/// <summary>
/// A car's nitro: full tanks at the start, burnt while its input asks for nitro. The player's also
/// writes its fill to a HUD text.
/// </summary>
public class Nitro : MonoBehaviour {

    public float secondsPerTank = 3f;
    public bool on;
    public SwipeControl input;
    public TextMesh display;

    private float fill = 1f;

    public int TankCount { get; set; }

    public float FillPercent {
        get { return fill; }
    }

    void Update () {
        on = input != null && input.nitro && fill > 0 && TankCount > 0;
        if (on)
            fill = Mathf.Clamp01(fill - Time.deltaTime / (secondsPerTank * TankCount));

        if (display != null)
            display.text = "Nitro " + Mathf.RoundToInt(fill * 100) + "%" + (on ? " ON" : "");
    }
}
