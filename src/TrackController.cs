using UnityEngine;

/// <summary>
/// Counts the checkpoints each racer passes and ranks the racers by them. Racer 0 is the player.
/// </summary>
public class TrackController : MonoBehaviour {

    public static TrackController instance;

    public int checkpointsPerLap = 3;
    public int lapCount = 1;
    public int racerCount;
    public GameMode mode;

    private int[] passed;
    // When each racer reached its count, as a running number: smaller is earlier.
    private int[] reachedAt;
    private int passCount;

    void Awake () {
        instance = this;
    }

    public void Init (MapData map, int racers) {
        lapCount = map.laps;
        mode = map.parent.mode;
        racerCount = racers;
        passed = new int[racers];
        reachedAt = new int[racers];
    }

    /// <summary>
    /// What a checkpoint's trigger calls. Passes after the finish are ignored.
    /// </summary>
    public void PassCheckpoint (int racerId) {
        if (passed[racerId] >= GetTotalCheckpoints())
            return;

        passed[racerId]++;
        reachedAt[racerId] = ++passCount;

        if (racerId == 0 && passed[0] == GetTotalCheckpoints())
            GameController.instance.PlayerFinished(GetRacerPosition(0));
    }

    public int GetPassedCheckpoints (int id) {
        return passed[id];
    }

    /// <summary>
    /// Zero-based: more checkpoints passed first, then whoever reached that count earlier.
    /// </summary>
    public int GetRacerPosition (int id) {
        int position = 0;
        for (int i = 0; i < racerCount; i++) {
            if (passed[i] > passed[id] || (passed[i] == passed[id] && (reachedAt[i] < reachedAt[id] || (reachedAt[i] == reachedAt[id] && i < id))))
                position++;
        }
        return position;
    }

    public int GetRacerDisplayLap (int id) {
        return Mathf.Clamp(passed[id] / checkpointsPerLap + 1, 1, lapCount);
    }

    public bool ShouldShowLaps () {
        return lapCount > 1;
    }

    public bool IsCheckpointRace () {
        return mode == GameMode.Checkpoints;
    }

    public int GetTotalCheckpoints () {
        return lapCount * checkpointsPerLap;
    }
}
