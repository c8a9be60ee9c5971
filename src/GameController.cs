using UnityEngine;

/// <summary>
/// Sets up the race from RaceData.current, pauses and resumes it, and books the player's finish.
/// </summary>
public class GameController : MonoBehaviour {

    public static GameController instance;
    public static bool canPause;

    public bool isPaused;

    public UIControl uiControl;
    public SwipeControl swipeControl;

    private Car[] cars;

    void Awake () {
        instance = this;
        canPause = false;
    }

    void Start () {
        // A race scene started without the menu races the first map alone with the last chosen
        // car (opponents' random colors need the menu's chosen car).
        if (RaceData.current == null) {
            Global.Init();
            DataManager data = DataManager.Instance;
            RaceData.current = new RaceData(data.chapterDataManager[0].modes[0].maps[0],
                new RacePlayerData("Player", data.carDataManager.LastChosen.GetCurrentParams()));
            RaceData.current.debug = true;
        }

        RaceData race = RaceData.current;
        cars = new Car[race.opponents.Count + 1];
        cars[0] = CreateCar(0, race.player);
        for (int i = 0; i < race.opponents.Count; i++) {
            cars[i + 1] = CreateCar(i + 1, race.opponents[i]);
        }

        TrackController.instance.Init(race.map, cars.Length);

        uiControl.Init();
        uiControl.LateInit();
        uiControl.gameStatus.SetTarget(cars[0]);
        uiControl.StartCountdown(3);
    }

    private Car CreateCar (int id, RacePlayerData racer) {
        GameObject go = new GameObject(racer.name);
        Car car = go.AddComponent<Car>();
        car.id = id;
        car.maxHitPoints = racer.carParams.hitPoints;
        car.hitPoints = racer.carParams.currentHitPoints;
        go.AddComponent<Drivetrain>();
        Nitro nitro = go.AddComponent<Nitro>();
        nitro.TankCount = racer.carParams.nitroParams.tanks;
        if (id == 0) {
            nitro.input = swipeControl;
        }
        return car;
    }

    public Car GetCar (int id) {
        return cars[id];
    }

    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            uiControl.EscapeAction();
        }
    }

    public void CountdownFinished () {
        canPause = true;
        Timer.instance.Run();
        TrackController.instance.StartEliminations();
    }

    public void Pause () {
        isPaused = true;
        Time.timeScale = 0;
    }

    public void Resume () {
        isPaused = false;
        Time.timeScale = 1;
    }

    public void GoBackToMenu () {
        Time.timeScale = 1;
        AdManager.CameBackFromGame(LoadMenu);
    }

    private void LoadMenu () {
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Stops the car; for the player, also hides the wrong-way sign and the track's reset button.
    /// </summary>
    public void ResetCar (int id) {
        cars[id].GetComponent<Drivetrain>().SetSpeed(0);
        if (id == 0) {
            uiControl.gameStatus.HideWrongWay();
            uiControl.gameStatus.ToggleResetButton(false, ResetSourceID.Track);
        }
    }

    /// <summary>
    /// Called by the track when the player passes the last checkpoint or is eliminated. position is
    /// zero-based.
    /// </summary>
    public void PlayerFinished (int position) {
        RaceData race = RaceData.current;
        Car player = cars[0];
        int goldCollected = uiControl.gameStatus.collectedGoldDisplay.Collected;

        race.position = position;
        race.map.RecordPosition(position);

        Reward gold = new Reward();
        gold.gold = goldCollected;
        race.reward = race.map.GetReward(position) + gold;
        PlayerData.AddReward(race.reward);

        race.player.carParams.data.RemainingPlayerHitpoints = player.hitPoints;

        if (position == 0)
            Global.AddGameBalance();
        else
            Global.RemoveGameBalance();

        AchievementManager achievements = DataManager.Instance.achievementManager;
        achievements.CheckForTrophies();
        if (player.hitPoints >= race.player.carParams.currentHitPoints)
            achievements.IncrementNoDamageRaces();
        achievements.AddGoldCollected(goldCollected);

        uiControl.SetRaceFinishedText(Helper.IntToOrdinal(position + 1));
        uiControl.SetForRaceFinished();
    }
}
