using UnityEngine;

/// <summary>
/// Shows the repair or upgrade countdown, or the level that unlocks the car.
/// </summary>
public class CarDetailsLock : MonoBehaviour
{
	public TimeLockOverlay timeLock;
	public LevelLockOverlay levelLock;

	public void ShowTimeLock(int repairSeconds, int upgradeSeconds){
		levelLock.Hide();
		if(repairSeconds > 0){
			timeLock.label.text = "Repair";
			timeLock.Countdown(repairSeconds);
		}else{
			timeLock.label.text = "Upgrade";
			timeLock.Countdown(upgradeSeconds);
		}
	}

	public void ShowLevelLock(int unlockLevel, Price unlockCost){
		timeLock.Hide();
		levelLock.gameObject.SetActive(true);
		// SetLevel shows its argument + 1.
		levelLock.SetLevel(unlockLevel - 1);
	}

	public void Hide(){
		timeLock.Hide();
		levelLock.Hide();
	}
}
