using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>From the main menu into a race: game mode and map by index.</summary>
	static string Race(int mode, int map){
		return Session.Do("tap Menu/PaneMain/SinglePlayer", "tap Menu/PaneChapter/Scroll/Chapter0/Button",
			"tap Menu/PaneMode/Modes/Mode" + mode, "tap Menu/PaneMap/Maps/Map" + map, "tap Menu/PaneCarDetails/BottomBar/Play");
	}

	/// <summary>Game time without the wall clock's pace.</summary>
	static string Run(float seconds){
		Engine.Run(seconds);
		return Program.Screen();
	}

	/// <summary>
	/// Reports a checkpoint for racer index `racer`, `times` times, and returns the last screen, or
	/// null when times is 0.
	/// </summary>
	static string Pass(int racer, int times){
		string screen = null;
		for(int i = 0; i < times; i++)
			screen = Session.Do("checkpoint " + racer);
		return screen;
	}

	[Fact]
	public void StartLoadsOpponentsAndCountsDown(){
		Session.StartInMenu();
		string screen = Race(0, 0);
		Assert.Equal(3, RaceData.current.opponents.Count);
		// Map 0 costs 100 to enter. Until the three-second countdown ends, the clock stays at zero
		// and pausing is off.
		Assert.Equal(9900, PlayerData.Gold);
		Assert.Contains("UI/Countdown/Text: 3", screen);
		Assert.Contains("UI/HUD/Time: 0:00.00", screen);
		Assert.False(GameController.canPause);
		screen = Session.Do("wait 3");
		Assert.DoesNotContain("UI/Countdown", screen);
		Assert.DoesNotContain("Time: 0:00.00", screen);
		Assert.True(GameController.canPause);
	}

	[Fact]
	public void HudShowsWhatThePhysicsReports(){
		Session.StartInMenu();
		Session.Do("tap Menu/PaneMain/Options", "tap Menu/PaneOptions/Units", "tap Menu/PaneOptions/TopBar/Back");
		Race(0, 0);
		// Units were switched to MPH first, so speed 50 shows as 62. 30 damage leaves 80 of 110
		// hitpoints. Swiping down draws on the nitro, which keeps falling after the release.
		string screen = Session.Do("wait 3", "speed 50", "damage 30", "gold 25", "swipe down");
		Assert.Contains("UI/HUD/Position: 1st", screen);
		Assert.Contains("UI/HUD/Lap: Lap 1/3", screen);
		Assert.Contains("UI/HUD/Speed: 62\nUI/HUD/Speed/Units: MPH", screen);
		Assert.Contains("UI/HUD/HP: HP 80/110", screen);
		Assert.Contains("UI/HUD/Gold: Gold 25", screen);
		Assert.Contains("UI/HUD/Nitro: 77%", screen);
		screen = Session.Do("release", "wrongway on", "reset on");
		Assert.Contains("UI/HUD/Nitro: 67%", screen);
		Assert.Contains("UI/HUD/WrongWay: WRONG WAY", screen);
		Assert.Contains("[UI/HUD/Reset]", screen);
		// A drag shorter than the threshold sets neither brake nor nitro.
		SwipeControl swipe = GameController.instance.swipeControl;
		// A drag of Screen.height / 20 is under the swipe threshold.
		swipe.OnTouchDown(new Vector2(0, 100));
		swipe.OnTouchDrag(new Vector2(0, 100 + Screen.height / 20));
		Assert.False(swipe.brake || swipe.nitro);
		swipe.OnTouchUp();
		TextMesh wrongWay = GameObject.Find("UI/HUD/WrongWay").GetComponent<TextMesh>();
		Session.Do("wait 0.5");
		float alpha = wrongWay.color.a;
		// The wrong-way text's alpha changes from one frame to the next. Tapping Reset clears it
		// and the reset button and stops the car.
		Session.Do("wait 0");
		Assert.NotEqual(alpha, wrongWay.color.a);
		screen = Session.Do("tap UI/HUD/Reset");
		Assert.DoesNotContain("WrongWay", screen);
		Assert.DoesNotContain("Reset", screen);
		Assert.Contains("UI/HUD/Speed: 0", screen);
	}

	[Fact]
	public void PauseOnlyAfterCountdownAndBackToMenu(){
		Session.StartInMenu();
		Race(0, 0);
		// Back during the countdown does nothing. Afterwards it pauses, sets timeScale to 0 and
		// hides the HUD and the control buttons; back again resumes.
		Assert.DoesNotContain("Paused", Session.Do("back"));
		string screen = Session.Do("wait 3", "back");
		Assert.Contains("UI/PauseWindow/Title: Paused", screen);
		Assert.DoesNotContain("UI/HUD", screen);
		Assert.False(GameController.instance.uiControl.controlButtons.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		screen = Session.Do("back");
		Assert.Contains("UI/HUD/Time", screen);
		Assert.DoesNotContain("Paused", screen);
		screen = Session.Do("tap UI/PauseButton", "tap UI/PauseWindow/Menu");
		Assert.Contains("[Menu/PaneMain/SinglePlayer]", screen);
		// Leaving through the pause menu does not finish the race.
		Assert.False(RaceData.IsCurrentFinished());
	}

	[Fact]
	public void FinishShowsPositionThenResultsThenModes(){
		Session.StartInMenu();
		// 900 XP unlocks mode 2, the checkpoint race, which hides position and lap and finishes on
		// the third of three checkpoints.
		PlayerData.AddReward(new Reward { xp = 900 });
		Assert.Contains("UI/HUD/Checkpoints: Checkpoint 0/3", Race(2, 1));
		string screen = Session.Do("wait 3");
		Assert.DoesNotContain("Position", screen);
		Assert.DoesNotContain("Lap", screen);
		Assert.Contains("Checkpoint 2/3", Pass(0, 2));
		screen = Pass(0, 1);
		Assert.Contains("UI/RaceFinished/Position: 1st", screen);
		Assert.DoesNotContain("UI/HUD", screen);
		screen = Session.Do("tap UI/RaceFinished/Menu");
		Assert.Equal(1, AdManager.gameCount);
		Assert.Contains("Menu/PaneResults/Position: 1st place", screen);
		// First place pays 1000 gold, 1 VIP and 100 XP. Reaching the results counts one game for
		// ads.
		Assert.Contains("Menu/PaneResults/Reward: +1000 gold +1 VIP +100 XP", screen);
		Assert.Contains("[Menu/PaneMode/Modes/Mode1]", Session.Do("tap Menu/PaneResults/Continue"));
	}

	[Fact]
	public void TrackRanksByCheckpointsThenEarlierAndFinishesAfterLastLap(){
		Session.StartInMenu();
		Race(0, 0);
		Session.Do("wait 3");
		// Racer 1 reached the first checkpoint earlier, so on equal checkpoints the player stays
		// 2nd; with three, the player leads on lap 2.
		Assert.Contains("Position: 2nd", Pass(1, 1));
		Assert.Contains("Position: 2nd", Pass(0, 1));
		string screen = Pass(0, 2);
		Assert.Contains("Position: 1st", screen);
		Assert.Contains("Lap 2/3", screen);
		// Map 0 has three checkpoints per lap over three laps, so racer 2 finishes at 9 and its
		// tenth checkpoint does not count.
		screen = Pass(2, 10);
		Assert.Contains("Position: 2nd", screen);
		Assert.Equal(9, TrackController.instance.GetPassedCheckpoints(2));
		Assert.Equal(3, TrackController.instance.GetRacerDisplayLap(2));
		Assert.Contains("Lap 3/3", Pass(0, 5));
		// The player finishes 2nd at nine checkpoints; RaceData stores the place from zero, so 1.
		Assert.Contains("UI/RaceFinished/Position: 2nd", Pass(0, 2));
		Assert.Equal(1, RaceData.current.position);
	}

	[Fact]
	public void FinishBooksRewardBestHitpointsBalanceAndAchievements(){
		Session.StartInMenu();
		Race(0, 1);
		Session.Do("wait 3", "gold 40");
		Pass(0, 3);
		CarData car = DataManager.Instance.carDataManager.LastChosen;
		MapData map = RaceData.current.map;
		// Map 1 costs 300, so 10000 − 300 + 40 collected + 1000 for first place gives 10740. The
		// undamaged car counts one no-damage race.
		Assert.Equal(10740, PlayerData.Gold);
		Assert.Equal(0, map.BestPosition);
		Assert.Equal(110, car.RemainingPlayerHitpoints);
		Assert.Equal(1, Global.GameBalance);
		Assert.Equal(1, PlayerPrefs.GetInt("NoDamageRaces", 0));
		Assert.Equal(40, PlayerPrefs.GetInt("GoldCollected", 0));

		Session.Do("tap UI/RaceFinished/Menu", "tap Menu/PaneResults/Continue", "tap Menu/PaneMap/Maps/Map1",
			"tap Menu/PaneCarDetails/BottomBar/Play", "wait 3", "damage 500");
		Pass(3, 3);
		Pass(0, 3);
		// The second race costs 300 and second place pays 500: 10740 − 300 + 500 = 10940. The best
		// position stays 0 (first), and 500 damage empties hitpoints and needs a repair.
		Assert.Equal(10940, PlayerData.Gold);
		Assert.Equal(0, map.BestPosition);
		Assert.Equal(0, car.RemainingPlayerHitpoints);
		Assert.True(car.HasRepairDelay());
		Assert.Equal(0, Global.GameBalance);
		Assert.Equal(0, Global.WonInARow);
		Assert.Equal(1, PlayerPrefs.GetInt("NoDamageRaces", 0));
		Session.Do("tap UI/RaceFinished/Menu");
		// After a finish that is not first place, Continue lands on the map pane with map 0
		// selected.
		Assert.Contains("[Menu/PaneMap/Maps/Map0]", Session.Do("tap Menu/PaneResults/Continue"));
	}

	[Fact]
	public void EliminationTakesTheLastOutUntilThePlayerIsLeft(){
		Session.StartInMenu();
		// 1000 XP unlocks mode 3, elimination, which eliminates the last racer each time its
		// countdown runs out.
		PlayerData.AddReward(new Reward { xp = 1000 });
		Assert.Contains("UI/HUD/EliminationCountdown: Elimination in 10", Race(3, 0));
		Session.Do("checkpoint 0");
		string screen = Run(16);
		Assert.Contains("UI/HUD/EliminationCountdown: Elimination in 6", screen);
		Assert.Contains("UI/HUD/Progress/Racer2: AI 2", screen);
		Assert.DoesNotContain("Racer3", screen);
		// While paused, ten engine seconds eliminate no one; racer 2 is still listed after
		// resuming.
		Session.Do("back");
		Engine.Run(10);
		Assert.Contains("Racer2", Session.Do("back"));
		screen = Run(10);
		Assert.DoesNotContain("Racer2", screen);
		Assert.Contains("UI/HUD/Progress/Racer1: AI 1", screen);
		// Once only the player is left, the race finishes with the player first.
		Assert.Contains("UI/RaceFinished/Position: 1st", Run(10));
		Assert.Contains("Menu/PaneResults/Position: 1st place", Session.Do("tap UI/RaceFinished/Menu"));
	}

	[Fact]
	public void EliminatedRacersCheckpointsDontCountAndThePlayerOutEndsTheRace(){
		Session.StartInMenu();
		PlayerData.AddReward(new Reward { xp = 1000 });
		Race(3, 1);
		Session.Do("checkpoint 1", "checkpoint 1", "checkpoint 0");
		// After 12 s racer 3, with no checkpoints, is out; its later checkpoints are ignored and
		// it stays last, at zero-based position 3.
		Engine.Run(12);
		Pass(3, 3);
		TrackController track = TrackController.instance;
		Assert.Equal(0, track.GetPassedCheckpoints(3));
		Assert.Equal(3, track.GetRacerPosition(3));
		Assert.Equal(2, track.GetRacerPosition(2));
		Engine.Run(9);
		Assert.Equal(2, track.GetRacerPosition(2));
		// Racer 2 goes out next. Then the player, with one checkpoint against racer 1's two, goes
		// out, ending the race in 2nd place.
		Assert.Contains("UI/RaceFinished/Position: 2nd", Run(10));
		Assert.Equal(1, RaceData.current.position);
	}

	[Fact]
	public void SpeedLimitFactorInterpolatesUpToTheLastKey(){
		// Below the last key the factor is interpolated between keys; 130 is the last key and
		// gives its exact value.
		Assert.Equal(1.4348f, SpeedCalcHelper.GetSpeedLimitFactor(125), 3);
		Assert.Equal(1.532258f, SpeedCalcHelper.GetSpeedLimitFactor(130));
		Assert.Equal(0.22849463f, SpeedCalcHelper.GetSpeedLimitFactor(10));
	}
}
