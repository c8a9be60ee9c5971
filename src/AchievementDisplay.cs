/*
 * Builds one achievement list item as a new object with three text lines, title, reward and state,
 * each placed one line height lower. Refresh rewrites all three from the achievement and checks
 * claimed before completed, so a claimed achievement shows "Claimed". GetHeight reserves four
 * lines, 0.4, one more than the three texts use.
 */
using UnityEngine;

/// <summary>
/// One item of the achievement list: title, reward and whether it is completed or claimed.
/// </summary>
public class AchievementDisplay : MonoBehaviour
{
	const float lineHeight = 0.1F;

	Achievement achievement;
	TextMesh titleDisplay;
	TextMesh rewardDisplay;
	TextMesh stateDisplay;

	public static AchievementDisplay Create(Achievement achievement){
		GameObject item = new GameObject("Achievement" + achievement.id);
		AchievementDisplay display = item.AddComponent<AchievementDisplay>();
		display.achievement = achievement;
		display.titleDisplay = display.AddLine("Title", 0);
		display.rewardDisplay = display.AddLine("Reward", 1);
		display.stateDisplay = display.AddLine("State", 2);
		display.Refresh();
		return display;
	}

	public void Refresh(){
		titleDisplay.text = achievement.title;
		rewardDisplay.text = "Reward: " + ResultsPane.RewardText(achievement.GetReward());
		if(achievement.rewardClaimed)
			stateDisplay.text = "Claimed";
		else if(achievement.completed)
			stateDisplay.text = "Completed";
		else
			stateDisplay.text = "Not completed";
	}

	public float GetHeight(){
		return lineHeight * 4;
	}

	TextMesh AddLine(string lineName, int line){
		GameObject child = new GameObject(lineName);
		child.transform.parent = transform;
		child.transform.localPosition = new Vector3(0F, -line * lineHeight, 0F);
		return child.AddComponent<TextMesh>();
	}
}
