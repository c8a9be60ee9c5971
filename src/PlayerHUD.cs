/*
 * Drives the in-race HUD for one tracked car. Init pulls the shared Timer and TrackController,
 * sizes the lap display, and picks either a position readout or a checkpoint counter depending on
 * the race type. SetTarget runs Init on first use and binds the speed, nitro and hitpoint displays
 * to the car. Update then refreshes time, nitro, speed, hitpoints, position and lap every frame.
 */
using UnityEngine;

public class PlayerHUD : MonoBehaviour {

    public static PlayerHUD instance;
	private bool initialized;

    
    public LapDisplay lapDisplay;
    public PositionDisplay positionDisplay;
    public TimeDisplay timeDisplay;
    public NitroDisplay nitroDisplay;
	public SpeedDisplay speedDisplay;
	public CollectedGoldDisplay collectedGoldDisplay;
	public HitpointDisplay hitpointDisplay;
    public CheckpointDisplay checkpointDisplay;
    public EliminationCountdownDisplay eliminationCountdownDisplay;
    public CheckpointCountdownDisplay checkpointCountdownDisplay;
	public WrongWayDisplay wrongWayDisplay;
    public RaceProgressBar raceProgressBar;


	private int targetID;
	private Timer timer;
	private TrackController track;

    private bool minimapEnabled;
    public GameObject minimap;

    private bool shouldShowPosition;

    public GameObject resetButton;

    /// <summary>
    /// The reset button shows while either source allows a reset; ToggleResetButton updates one
    /// flag and recomputes.
    /// </summary>
    private bool resettableByWatcher;
    private bool resettableByTrack;

    public void Init () {
        instance = this;

        timer = Timer.instance;
		track = TrackController.instance;

        lapDisplay.Init (track.lapCount);

        if (!track.ShouldShowLaps()) {
            lapDisplay.Hide();
        }

        // Checkpoint races show checkpoints instead of position, and Update also skips position
        // polling for them.
        shouldShowPosition = !track.IsCheckpointRace();

        if (!shouldShowPosition) {
            checkpointDisplay.Init(track.GetTotalCheckpoints());
            checkpointDisplay.Toggle(true);
            positionDisplay.Toggle(false);
        } else {
            positionDisplay.Init(track.racerCount);

            positionDisplay.Toggle(true);
            checkpointDisplay.Toggle(false);
        }

        //check to see if minimap should be hidden
        minimapEnabled = false;
        if (minimapEnabled) {
            MinimapCam.Create();
        } else
            minimap.SetActive(false);

        eliminationCountdownDisplay.Init();

        initialized = true;
    }

	public void SetTarget (Car target) {
		if (!initialized) {
			Init ();
		}

		// This id keys the per-frame position and lap queries on TrackController.
		targetID = target.id;

		speedDisplay.SetTarget(target.GetComponent<Drivetrain>());
		nitroDisplay.SetTarget(target.GetComponent<Nitro> ());
		hitpointDisplay.SetTarget(target);

		collectedGoldDisplay.Refresh ();
	}

    void Update () {
        timeDisplay.SetTime (timer.FormattedTime);

        nitroDisplay.Refresh();

		speedDisplay.Refresh ();
		hitpointDisplay.Refresh ();

		// PositionDisplay only redraws when the value changes, so calling it every frame costs
		// little.
		if (shouldShowPosition)
			positionDisplay.Set (track.GetRacerPosition (targetID));

		int currentLap = track.GetRacerDisplayLap (targetID);

		lapDisplay.Set (currentLap, false && currentLap != track.lapCount);
    }

	public void CollectedGold (int gold) {

		collectedGoldDisplay.AddCollected (gold);
	}
		
	public void BestLapAchieved (float time) {
	}

	public void ShowWrongWay () {
		wrongWayDisplay.Toggle (true);
	}

	public void HideWrongWay () {
		wrongWayDisplay.Toggle (false);
	}

    public void ToggleResetButton(bool enable, ResetSourceID id) {
        if (id == ResetSourceID.Track)
            resettableByTrack = enable;
        else
            resettableByWatcher = enable;            
            
        // Example: Track enables and Watcher disables, so the button stays visible until Track
        // disables too.
        resetButton.SetActive(resettableByTrack || resettableByWatcher);
    }
    void ResetAction() {
        GameController.instance.ResetCar(0);
    }

    public void Toggle(bool enable) {
        gameObject.SetActive(enable);
    }

    public void RacerEliminated(int racerID) {
        raceProgressBar.RemoveRacer(racerID);
    }
}
