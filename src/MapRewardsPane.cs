using UnityEngine;

/// <summary>
/// Lists, for each map of a game mode, the reward of every finishing position.
/// </summary>
public class MapRewardsPane : Pane
{
	public TextMesh titleDisplay;
	public TextMesh[] mapLines;

	public void Load(GameModeData mode){
		titleDisplay.text = mode.name + " rewards";
		for(int i = 0; i < mapLines.Length; i++){
			bool used = i < mode.maps.Length;
			mapLines[i].gameObject.SetActive(used);
			if(used)
				mapLines[i].text = MapText(mode.maps[i]);
		}
	}

	static string MapText(MapData map){
		string text = map.name + ":";
		for(int position = 0; position < map.rewards.Length; position++)
			text += " " + Helper.IntToOrdinal(position + 1) + " " + ResultsPane.RewardText(map.rewards[position]) + ";";
		return text.TrimEnd(';');
	}
}
