using UnityEngine;

/// <summary>
/// Counts the checkpoints each racer passes and ranks the racers by them. Racer 0 is the player.
/// In an Elimination race it also takes the last racer out each time its countdown runs out.
/// </summary>
public class TrackController : MonoBehaviour {

    public static TrackController instance;

    public int checkpointsPerLap = 3;
    public int lapCount = 1;
    public int racerCount;
    public GameMode mode;
    // Seconds between two eliminations.
    public float eliminationTime = 10;

    private int[] passed;
    // When each racer reached its count, as a running number: smaller is earlier.
    private int[] reachedAt;
    private int passCount;
    private bool[] eliminated;
    private int eliminations;
    private bool eliminating;
    private float eliminationTimeLeft;

    void Awake () {
        instance = this;
    }

    public void Init (MapData map, int racers) {
        lapCount = map.laps;
        mode = map.parent.mode;
        racerCount = racers;
        passed = new int[racers];
        reachedAt = new int[racers];
        eliminated = new bool[racers];
        eliminationTimeLeft = eliminationTime;
    }

    /// <summary>
    /// What GameController calls when the start countdown is over.
    /// </summary>
    public void StartEliminations () {
        eliminating = mode == GameMode.Elimination;
    }

    /// <summary>
    /// The countdown runs on the game's time, so it stops while the race is paused.
    /// </summary>
    void Update () {
        if (!eliminating)
            return;

        eliminationTimeLeft -= Time.deltaTime;
        if (eliminationTimeLeft <= 0)
            EliminateLast();
    }

    /// <summary>
    /// Takes the last-placed racer still in out of the race. The player's race ends when the player
    /// is taken out or is the last one left; otherwise the countdown starts again.
    /// </summary>
    void EliminateLast () {
        int last = 0;
        while (GetRacerPosition(last) != racerCount - 1 - eliminations)
            last++;

        eliminated[last] = true;
        eliminations++;
        PlayerHUD.instance.RacerEliminated(last);
        eliminationTimeLeft = eliminationTime;

        if (last == 0 || eliminations == racerCount - 1) {
            eliminating = false;
            GameController.instance.PlayerFinished(GetRacerPosition(0));
        }
    }

    /// <summary>
    /// What a checkpoint's trigger calls. Passes after the finish or the racer's elimination are
    /// ignored.
    /// </summary>
    public void PassCheckpoint (int racerId) {
        if (passed[racerId] >= GetTotalCheckpoints() || eliminated[racerId])
            return;

        passed[racerId]++;
        reachedAt[racerId] = ++passCount;

        if (racerId == 0 && passed[0] == GetTotalCheckpoints()) {
            eliminating = false;
            GameController.instance.PlayerFinished(GetRacerPosition(0));
        }
    }

    public float EliminationTimeLeft {
        get { return eliminationTimeLeft; }
    }

    public int GetPassedCheckpoints (int id) {
        return passed[id];
    }

    /// <summary>
    /// Zero-based: more checkpoints passed first, then whoever reached that count earlier. An
    /// eliminated racer was last and its count stops, so it stays behind every racer still in.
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
