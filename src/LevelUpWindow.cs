using UnityEngine;

/// <summary>
/// Shows the new level whenever the player's level rises past the last one shown (kept in
/// PlayerPrefs, so a level reached in a race shows back in the menu).
/// </summary>
public class LevelUpWindow : MonoBehaviour
{
	const string shownLevelKey = "ShownLevel";

	public TextMesh levelDisplay;

	public void Init(){
		if(!PlayerPrefs.HasKey(shownLevelKey))
			PlayerPrefs.SetInt(shownLevelKey, PlayerData.Level);
		PlayerData.ChangedEvent += PlayerDataChanged;
		gameObject.SetActive(false);
		PlayerDataChanged();
	}

	void OnDestroy(){
		PlayerData.ChangedEvent -= PlayerDataChanged;
	}

	void PlayerDataChanged(){
		if(PlayerData.Level > PlayerPrefs.GetInt(shownLevelKey, PlayerData.Level)){
			PlayerPrefs.SetInt(shownLevelKey, PlayerData.Level);
			PlayerPrefs.Save();
			levelDisplay.text = "You reached level " + PlayerData.Level + "!";
			gameObject.SetActive(true);
		}
	}

	void OkAction(){
		gameObject.SetActive(false);
		MenuControl.instance.LevelupWindowHidden();
	}
}
