/*
 * Lists every achievement in a vertical scroll list and offers a single claim for their combined
 * unclaimed reward. Init builds the displays once. Refresh runs on each show, updates every
 * display and shows the claim group only while the combined reward is non-empty.
 */
using UnityEngine;

public class AchievementsPane : Pane
{
	AchievementManager achievManager;
	AchievementDisplay[] achievDisplays;
	public VerticalScrollList scrollList;

	Reward rewardToClaim;
	public GameObject claimGroup;

	public override void Init(){
		base.Init ();

		achievManager = DataManager.Instance.achievementManager;
		scrollList.Init();

		SpawnAllAchievs();
	}

	/// <summary>
	/// While this pane is open InstantVideo is told it cannot show, and WillHide allows it again.
	/// </summary>
	protected override void WillShow(){
		base.WillShow ();
		Refresh();
		if(InstantVideo.instance != null)
			InstantVideo.instance.SetCanShow(false);
	}

	public override void Refresh(){
		base.Refresh ();

		foreach(AchievementDisplay display in achievDisplays)
			display.Refresh();

		rewardToClaim = achievManager.GetTotalUnclaimedReward();
		ToggleClaimOption(!rewardToClaim.IsEmpty());
	}

	public void SpawnAllAchievs(){
		// The array is sized from Count and filled in the order that achievements enumerates, so
		// the two must agree in length.
		achievDisplays = new AchievementDisplay[achievManager.Count];

		int index = 0;

		foreach(Achievement achiev in achievManager.achievements){
			AchievementDisplay achievDisplay = AchievementDisplay.Create(achiev);
			achievDisplays[index] = achievDisplay;
			
			scrollList.AddElement(achievDisplay.transform, achievDisplay.GetHeight());
			index ++;
		}

		// Called once, after every element has been added.
		scrollList.RefreshEnd();
	}

	protected override void WillHide ()
	{
		base.WillHide ();
		if(InstantVideo.instance != null)
			InstantVideo.instance.SetCanShow(true);
	}

	public void ToggleClaimOption(bool enable){
		if(enable)
			claimGroup.SetActive(true);
		else
			claimGroup.SetActive(false);
	}

	void ClaimAllRewards(){
		ConfirmClaimAllRewards();
	}
	
	void ConfirmClaimAllRewards(){

		//** dodaj nagrade *
		PlayerData.AddReward(rewardToClaim);
		
		// Rewards are marked claimed only after the reward was added, and Refresh then recomputes
		// the unclaimed total so the claim group follows it.
		achievManager.MarkRewardsClaimed();
		Refresh();
	}
}
