using UnityEngine;
using MIVEFEN.Rater.Standard;
using MIVEFEN.Rater.Test02;

/// <summary>
/// Session is persisted in PlayerPrefs. The game, balance and streak counters live in memory only
/// and restart at 0 each launch.
/// </summary>
public static class Global {

    private static bool initialized = false;
    private static bool lateInitialized = false;

    /// <summary>
    /// Variable for counting app sessions.
    /// </summary>
    private static int session;
    /// <summary>
    /// The game counter.
    /// </summary>
    private static int gameCounter;
    /// <summary>
    /// The game balance.
    /// </summary>
    private static int gameBalance;
    /// <summary>
    /// If currently won is true count one in the Won In A Row streak.
    /// </summary>
    private static int wonInARow;
    private static bool sessionIncremented;

    public static int Session {
        get {
            // Re-reads PlayerPrefs on every access and overwrites the cached field.
            session = CheckSession();
            return session;
        }
    }

    public static int GameCounter {
        get {
            return gameCounter;
        }
    }

    public static int GameBalance {
        get {
            return gameBalance;
        }
    }

    public static int WonInARow {
        get {
            return wonInARow;
        }
    }

    private static int CheckSession() {
        if (PlayerPrefs.HasKey("GameSession"))
            return PlayerPrefs.GetInt("GameSession", 0);

        return 0;
    }


    /// <summary>
    /// Adds the session. Should be invoked after Main game scene loaded.
    /// </summary>
    /// <returns>How many sessions have been performed</returns>
    public static int AddSession() {
        // The flag ensures that repeated calls in one run add only one session.
        if (!sessionIncremented) {
            session = CheckSession();
            session++;

            PlayerPrefs.SetInt("GameSession", session);
            PlayerPrefs.Save();

            sessionIncremented = true;
        }

        return session;
    }

    public static int AddGameCount() {
        gameCounter++;

        return gameCounter;
    }

    public static int AddGameBalance() {
        // A win also extends the win streak.
        AddWonInARow();
        gameBalance++;
        return gameBalance;
    }

    public static int RemoveGameBalance() {
        // A loss ends the streak. The balance is floored at 0, so it never goes negative.
        EndWonInARowStreak();
        gameBalance--;

        if (gameBalance < 0)
            gameBalance = 0;

        return gameBalance;
    }

    public static int AddWonInARow() {
        wonInARow++;
        return wonInARow;
    }

    public static void EndWonInARowStreak() {
        wonInARow = 0;
    }


    public static void Init () {
        if (!initialized)
        {
            EscapeButtonHandler.Init();
            // Options and PlayerData load before AdManager.Init, because AdsEnabled reads
            // PlayerData.IsPremium.
            Options.Load();
			PlayerData.Load();
			AdManager.Init ();
			StoreManager.Init ();

            StandardRaterBase<Rater>.Instance.Init();

            initialized = true;
        }
	}

	public static void LateInit () {
        // Guarded separately from Init, so sounds and notifications are set up once, after Init.
        if (!lateInitialized) {
            SFXManager.Create();


            Notifications.Set();

            lateInitialized = true;
        }
	}
}
