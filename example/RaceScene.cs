/*
 * Builds the race scene, which is registered for both tracks, and turns text commands into what
 * physics or touch input would report during a race. Build puts the game, track and timer
 * components on "Race", and the UI on "UI": the HUD, countdown, controls, pause button and window,
 * and the race finished overlay. Command reaches the running race through the static instances of
 * GameController, TrackController and PlayerHUD, and counts the fingers it has put down on the
 * swipe control, so a release always matches an earlier swipe.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// The race scene as Unity's scene file holds it, and the commands that stand in for its physics
/// and the player's finger.
/// </summary>
public static class RaceScene
{
	/// <summary>
	/// Ends with a slash so each HUD part's name can be appended directly.
	/// </summary>
	const string hudPath = "UI/HUD/";

	// Fingers down on the swipe control.
	static int fingers;

	public static void Build(){
		// The count is static and outlives a scene, so each build sets it back to zero before any
		// swipe in the new race.
		fingers = 0;
		// Game, track and timer share the one "Race" object because Add resolves the same path
		// each time.
		GameController game = SceneBuilder.Add<GameController>("Race");
		TrackController track = SceneBuilder.Add<TrackController>("Race");
		track.checkpointsPerLap = 3;
		track.eliminationTime = 10;
		SceneBuilder.Add<Timer>("Race");

		UIControl ui = SceneBuilder.Add<UIControl>("UI");
		game.uiControl = ui;
		ui.gameStatus = BuildHUD();

		ui.countdown = SceneBuilder.Add<RaceStartCountdown>("UI/Countdown");
		ui.countdown.display = SceneBuilder.Text("UI/Countdown/Text", "");
		ui.controlButtons = SceneBuilder.Add<ControlButtons>("UI/Controls");
		game.swipeControl = SceneBuilder.Add<SwipeControl>("UI/Controls/Swipe");
		// The pause button and Resume below both send "EscapeAction" to the UI control.
		ui.menuButton = SceneBuilder.Btn<Button>("UI/PauseButton", ui, "EscapeAction", "Pause").gameObject;

		ui.pauseWindow = SceneBuilder.Obj("UI/PauseWindow");
		SceneBuilder.Text("UI/PauseWindow/Title", "Paused");
		SceneBuilder.Btn<Button>("UI/PauseWindow/Resume", ui, "EscapeAction", "Resume");
		SceneBuilder.Btn<Button>("UI/PauseWindow/Menu", ui, "MenuAction", "Menu");
		// Pause window and race finished overlay start hidden.
		ui.pauseWindow.SetActive(false);

		ui.raceFinishedOverlay = SceneBuilder.Add<RaceFinishedOverlay>("UI/RaceFinished");
		SceneBuilder.Text("UI/RaceFinished/Title", "Race finished");
		ui.raceFinishedOverlay.display = SceneBuilder.Text("UI/RaceFinished/Position", "");
		SceneBuilder.Btn<Button>("UI/RaceFinished/Menu", ui, "MenuAction", "Menu");
		ui.raceFinishedOverlay.gameObject.SetActive(false);
	}

	static PlayerHUD BuildHUD(){
		PlayerHUD hud = SceneBuilder.Add<PlayerHUD>("UI/HUD");
		hud.timeDisplay = SceneBuilder.Add<TimeDisplay>(hudPath + "Time");
		// Each HUD display component and the text it writes to share one object.
		hud.timeDisplay.timeDisplay = SceneBuilder.Text(hudPath + "Time", "");
		hud.positionDisplay = SceneBuilder.Add<PositionDisplay>(hudPath + "Position");
		hud.positionDisplay.display = SceneBuilder.Text(hudPath + "Position", "");
		hud.checkpointDisplay = SceneBuilder.Add<CheckpointDisplay>(hudPath + "Checkpoints");
		hud.checkpointDisplay.display = SceneBuilder.Text(hudPath + "Checkpoints", "");
		hud.lapDisplay = SceneBuilder.Add<LapDisplay>(hudPath + "Lap");
		hud.lapDisplay.display = SceneBuilder.Text(hudPath + "Lap", "");
		hud.speedDisplay = SceneBuilder.Add<SpeedDisplay>(hudPath + "Speed");
		hud.speedDisplay.display = SceneBuilder.Text(hudPath + "Speed", "");
		hud.speedDisplay.unitsDisplay = SceneBuilder.Text(hudPath + "Speed/Units", "");
		hud.nitroDisplay = SceneBuilder.Add<NitroDisplay>(hudPath + "Nitro");
		hud.nitroDisplay.bars = new Transform[] { SceneBuilder.Obj(hudPath + "Nitro/Bar").transform };
		hud.nitroDisplay.barMats = new Material[] { new Material(Shader.Find("Sprites/NitroBar")) };
		hud.hitpointDisplay = SceneBuilder.Add<HitpointDisplay>(hudPath + "HP");
		hud.hitpointDisplay.display = SceneBuilder.Text(hudPath + "HP", "");
		hud.collectedGoldDisplay = SceneBuilder.Add<CollectedGoldDisplay>(hudPath + "Gold");
		hud.collectedGoldDisplay.display = SceneBuilder.Text(hudPath + "Gold", "");
		hud.wrongWayDisplay = SceneBuilder.Add<WrongWayDisplay>(hudPath + "WrongWay");
		hud.wrongWayDisplay.display = SceneBuilder.Text(hudPath + "WrongWay", "WRONG WAY");
		hud.wrongWayDisplay.gameObject.SetActive(false);
		hud.eliminationCountdownDisplay = SceneBuilder.Add<EliminationCountdownDisplay>(hudPath + "EliminationCountdown");
		hud.eliminationCountdownDisplay.display = SceneBuilder.Text(hudPath + "EliminationCountdown", "");
		hud.raceProgressBar = SceneBuilder.Add<RaceProgressBar>(hudPath + "Progress");
		// A marker per racer of the race the menu set up (the player alone in a race started without it).
		int racers = RaceData.current == null ? 1 : RaceData.current.opponents.Count + 1;
		hud.raceProgressBar.markers = new GameObject[racers];
		for(int i = 0; i < racers; i++){
			hud.raceProgressBar.markers[i] = SceneBuilder.Text(hudPath + "Progress/Racer" + i, i == 0 ? "You" : "AI " + i).gameObject;
		}
		hud.minimap = SceneBuilder.Obj(hudPath + "Minimap");
		hud.resetButton = SceneBuilder.Btn<Button>(hudPath + "Reset", hud, "ResetAction", "Reset car").gameObject;
		hud.resetButton.SetActive(false);
		return hud;
	}

	/// <summary>
	/// What the physics would report: "checkpoint RACER", "speed V", "damage HP", "wrongway on|off",
	/// "gold N", "reset on|off"; and a finger on the swipe control: "swipe down|up", "release".
	/// False for any other command or outside a race.
	/// </summary>
	public static bool Command(string[] words){
		// Outside a race there is no GameController instance, so false here makes the caller
		// report an unknown command.
		if(!GameController.instance){
			return false;
		}
		MultiTouchable swipe = GameController.instance.swipeControl;
		// A release with no finger down falls through; a bare "release" then fails the length
		// check below and returns false.
		if(words[0] == "release" && fingers > 0){
			fingers--;
			swipe.OnTouchUp();
			return true;
		}
		if(words.Length < 2){
			return false;
		}
		// Any word other than "on" counts as off.
		bool on = words[1] == "on";
		switch(words[0]){
		case "checkpoint":
			// A racer outside 0 to racerCount-1 is ignored but the command still counts as
			// handled; a word that is not a number makes int.Parse throw.
			int racer = int.Parse(words[1]);
			if(racer >= 0 && racer < TrackController.instance.racerCount){
				TrackController.instance.PassCheckpoint(racer);
			}
			return true;
		case "speed":
			// The invariant culture makes "12.5" parse the same in every locale; racer 0 is the
			// player's car.
			GameController.instance.GetCar(0).GetComponent<Drivetrain>().SetSpeed(float.Parse(words[1], CultureInfo.InvariantCulture));
			return true;
		case "damage":
			// Car.Damage clamps to 0..max, so with 30 of 100 hit points "damage 40" leaves 0 and
			// "damage -50" leaves 80.
			GameController.instance.GetCar(0).Damage(int.Parse(words[1]));
			return true;
		case "wrongway":
			if(on){
				PlayerHUD.instance.ShowWrongWay();
			}else{
				PlayerHUD.instance.HideWrongWay();
			}
			return true;
		case "gold":
			PlayerHUD.instance.CollectedGold(int.Parse(words[1]));
			return true;
		case "reset":
			PlayerHUD.instance.ToggleResetButton(on, ResetSourceID.Track);
			return true;
		case "swipe":
			// Only "down" and "up" are taken; any other direction returns false with no finger
			// added.
			if(words[1] != "down" && words[1] != "up"){
				return false;
			}
			// The screen's y grows upward: a finger down at the middle, then a quarter screen down or up.
			Vector2 finger = new Vector2(Screen.width / 2, Screen.height / 2);
			// The finger stays down after the drag, so each swipe needs its own "release".
			fingers++;
			swipe.OnTouchDown(finger);
			finger.y += (words[1] == "up" ? 1 : -1) * Screen.height / 4;
			swipe.OnTouchDrag(finger);
			return true;
		}
		return false;
	}
}
