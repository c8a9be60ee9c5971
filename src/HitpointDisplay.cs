using UnityEngine;

/// <summary>
/// Shows the target car's hit points as "HP now/max".
/// </summary>
public class HitpointDisplay : MonoBehaviour {

    public TextMesh display;

    private Car target;

    public void SetTarget (Car car) {
        target = car;
        Refresh();
    }

    public void Refresh () {
        display.text = "HP " + target.hitPoints + "/" + target.maxHitPoints;
    }
}
