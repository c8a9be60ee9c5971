using UnityEngine;

/// <summary>
/// One racer's car: its id on the track and its hit points.
/// </summary>
public class Car : MonoBehaviour {

    public int id;
    public int hitPoints;
    public int maxHitPoints;

    /// <summary>
    /// What a collision calls. Hit points stay within 0..max.
    /// </summary>
    public void Damage (int hp) {
        hitPoints = Mathf.Clamp(hitPoints - hp, 0, maxHitPoints);
    }
}
