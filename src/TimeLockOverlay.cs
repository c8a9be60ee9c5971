/*
 * A lock overlay that counts down whole seconds in a text display, updating once a second.
 */
using UnityEngine;

public class TimeLockOverlay : LockOverlay
{
	private const string prefabPath = "prefabPath";

	public TextMesh label;
	public TextMesh display;
	int secondsToGo;

	public static TimeLockOverlay Create(Transform parent, Vector3 position = default(Vector3)){
		return CreationHelper.SpawnLocal<TimeLockOverlay>(prefabPath, parent, position);
	}
	
	public static TimeLockOverlay Create(string specificPrefabPath, Transform parent, Vector3 position = default(Vector3)){
		return CreationHelper.SpawnLocal<TimeLockOverlay>(specificPrefabPath, parent, position);
	}

	public void Countdown(int seconds){
		gameObject.SetActive(true);
		// The display starts one above the given seconds; e.g. Countdown(3) shows 4 at once, then
		// 3, 2, 1 and 0 a second apart, and keeps showing 0.
		secondsToGo = seconds + 1;
		Refresh();
		// A previous countdown's repeating Refresh is cancelled so two do not run at once.
		if(IsInvoking()){
			CancelInvoke();
		}
		this.InvokeRepeating(Refresh, 1, 1);
	}

	void Refresh(){
		display.text = Helper.SecondsToTimeString(secondsToGo);
		secondsToGo --;
		if(secondsToGo < 0){
			secondsToGo = 0;
		}
	}
}
