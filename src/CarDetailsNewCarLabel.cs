using UnityEngine;

/// <summary>
/// The "new car" label of the car details, hidden a while after a new car is shown.
/// </summary>
public class CarDetailsNewCarLabel : MonoBehaviour
{
	public void Init(){
		Toggle(false);
	}

	public void Toggle(bool enable){
		gameObject.SetActive(enable);
	}

	public void PlayDelayed(float seconds){
		this.Reinvoke(HideLabel, seconds);
	}

	public bool IsActive(){
		return gameObject.activeSelf;
	}

	void HideLabel(){
		Toggle(false);
	}
}
