/*
 * Shows the maps of the mode given to Load as a scrolling row of buttons and reports the tapped
 * one to MenuControl. Init gives each button its index as id, and ButtonPressed turns that id back
 * into a map.
 */
using UnityEngine;

/// <summary>
/// Lists the chosen game mode's maps with their laps and cost to play.
/// </summary>
public class MapPane : Pane, IIntButtonReceiver
{
	public HorizontalRoller roller;
	public MenuRollerIntButton[] mapButtons;
	public TextMesh[] mapLabels;

	GameModeData gameMode;

	public override void Init(){
		roller.Init();
		for(int i = 0; i < mapButtons.Length; i++){
			mapButtons[i].receiver = this;
			mapButtons[i].id = i;
			mapButtons[i].roller = roller;
		}
		base.Init();
	}

	public void Load(GameModeData mode){
		gameMode = mode;
		roller.MoveToEnd();
		Refresh();
	}

	public override void Refresh(){
		if(gameMode == null)
			return;
		for(int i = 0; i < mapButtons.Length; i++){
			// With 5 buttons and 3 maps, buttons 3 and 4 are hidden.
			bool used = i < gameMode.maps.Length;
			mapButtons[i].gameObject.SetActive(used);
			if(used){
				MapData map = gameMode.maps[i];
				mapLabels[i].text = map.name + ", " + map.laps + (map.laps == 1 ? " lap, " : " laps, ") + PopupManager.PriceText(map.costToPlay);
			}
		}
	}

	public void ButtonPressed(int id){
		if(gameMode != null && id < gameMode.maps.Length)
			MenuControl.instance.MapPicked(gameMode.maps[id]);
	}
}
