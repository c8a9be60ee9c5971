/*
 * Fills its two labels from RaceData.current each time it is about to show, and continuing tells
 * MenuControl that the results were left. MapRewardsPane shares RewardText.
 */
using UnityEngine;

/// <summary>
/// Shows the finished race's position and reward.
/// </summary>
public class ResultsPane : Pane
{
	public TextMesh positionDisplay;
	public TextMesh rewardDisplay;

	protected override void WillShow(){
		base.WillShow();
		RaceData race = RaceData.current;
		// The position is zero-based, so position 0 is passed to IntToOrdinal as 1.
		positionDisplay.text = Helper.IntToOrdinal(race.position + 1) + " place";
		rewardDisplay.text = race.reward != null ? RewardText(race.reward) : "No reward";
	}

	public static string RewardText(Reward reward){
		if(reward.IsEmpty())
			return "No reward";
		string text = "";
		if(reward.gold > 0)
			text += "+" + reward.gold + " gold ";
		if(reward.vip > 0)
			text += "+" + reward.vip + " VIP ";
		if(reward.xp > 0)
			text += "+" + reward.xp + " XP";
		return text.Trim();
	}

	void ContinueAction(){
		MenuControl.instance.LeftResults();
	}
}
