using UnityEngine;

/// <summary>
/// The race clock. It counts only after Run.
/// </summary>
public class Timer : MonoBehaviour {

    public static Timer instance;

    private bool running;
    private float time;

    void Awake () {
        instance = this;
    }

    public void Run () {
        running = true;
    }

    void Update () {
        if (running)
            time += Time.deltaTime;
    }

    /// <summary>
    /// "m:ss.ff"
    /// </summary>
    public string FormattedTime {
        get {
            int hundredths = (int)(time * 100);
            return string.Format("{0}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
        }
    }
}
