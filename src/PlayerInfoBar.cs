using UnityEngine;

/// <summary>
/// The bottom bar with the player's gold, VIP and level, kept current through PlayerData.ChangedEvent.
/// </summary>
public class PlayerInfoBar : MonoBehaviour
{
	public bool isShowing;
	public TextMesh goldDisplay;
	public TextMesh vipDisplay;
	public TextMesh levelDisplay;

	public void Init(){
		PlayerData.ChangedEvent += Refresh;
		Refresh();
		gameObject.SetActive(isShowing);
	}

	void OnDestroy(){
		PlayerData.ChangedEvent -= Refresh;
	}

	void Refresh(){
		goldDisplay.text = "Gold: " + PlayerData.Gold;
		vipDisplay.text = "VIP: " + PlayerData.Vip;
		levelDisplay.text = "Level " + PlayerData.Level;
	}

	public void Show(){
		isShowing = true;
		gameObject.SetActive(true);
	}

	public void Hide(){
		isShowing = false;
		gameObject.SetActive(false);
	}
}
