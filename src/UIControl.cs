/*
 * Routes in-race UI state between the countdown, control buttons, HUD, pause window and finish
 * overlay. Init and LateInit forward to the countdown and the HUD. EscapeAction toggles pause
 * through GameController, and SetForRaceFinished hides the play controls and blocks further
 * pausing. MenuAction clears inputEnabled so no later escape or pause call can act while leaving.
 */
using UnityEngine;

public class UIControl : MonoBehaviour {

	public RaceStartCountdown countdown;
	public ControlButtons controlButtons;
	public PlayerHUD gameStatus;
	public RaceFinishedOverlay raceFinishedOverlay;
	public GameObject menuButton;

    public GameObject pauseWindow;

    private bool raceFinished;

    private bool inputEnabled = true;
    public void Init() {
        countdown.Init();
    }
    
    public void LateInit () {
        gameStatus.Init();
    }

    public void StartCountdown (int seconds) {
        countdown.Play (seconds);
    }

    public void SetRaceFinishedText (string text) {
        raceFinishedOverlay.SetText(text);
    }

    public void SetForRaceFinished() {
		menuButton.SetActive (false);
        controlButtons.Toggle(false);
        gameStatus.Toggle(false);
        raceFinishedOverlay.Show(true);
        pauseWindow.SetActive(false);
        raceFinished = true;
    }

    private void TogglePauseWindow(bool enable) {
        pauseWindow.SetActive(enable);
        // The HUD and controls are always shown as the opposite of the pause window.
        gameStatus.Toggle(!enable);
        controlButtons.Toggle(!enable);
		menuButton.SetActive (!enable);
    } 

    public void ToggleButtonsAndHUD(bool enable) {
        controlButtons.gameObject.SetActive(enable);
        gameStatus.gameObject.SetActive(enable);
    }

    public void EscapeAction() {
        // Does nothing once the race has finished or once leaving for the menu has begun.
        if (inputEnabled && !raceFinished) {
            if (GameController.instance.isPaused)
                ResumeAction();
            else
                PauseAction();
        }
    }

    private void PauseAction() {
        // Respects GameController.canPause, so pausing can be refused while resuming cannot.
        if (inputEnabled && GameController.canPause) {
            TogglePauseWindow(true);
            GameController.instance.Pause();
        }
    }

    private void ResumeAction() {
        if (inputEnabled) {
            TogglePauseWindow(false);
            GameController.instance.Resume();
        }
    }

    private void MenuAction() {
        inputEnabled = false;
        GameController.instance.GoBackToMenu();
        pauseWindow.SetActive(false);
        raceFinishedOverlay.Show(false);
    }
    
}
