/*
 * Exercises player progress through DataManager, PlayerData and Global. Rewards raise gold, VIP
 * and level, unlock cars and modes, and show the level-up window. Achievements complete at their
 * thresholds, survive a restart, and are claimed for their summed rewards. The tests also cover
 * the session and game counters, the achievement save string, the completion event and spending at
 * the exact balance. The static completions counter is bumped by Count, which is subscribed to
 * AchievementManager.AchievementCompleted.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	const string bar = "Menu/PlayerInfoBar/";
	static int completions;

	static void Count(AchievementID id){
		completions++;
	}

	static AchievementManager Achievs(){
		return DataManager.Instance.achievementManager;
	}

	static Achievement Get(AchievementID id){
		return Achievs().achievements[(int)id];
	}

	[Fact]
	public void RewardRaisesLevelAndUnlocksCarsAndModes(){
		Session.StartInMenu();
		// From 10000 gold and 10 VIP, the reward gives 10500 and 12, and 200 XP reaches level 2,
		// which unlocks one car and the Duel mode.
		PlayerData.AddReward(new Reward { gold = 500, vip = 2, xp = 200 });
		string screen = Session.Do("wait 1");
		Assert.Contains(bar + "Gold: Gold: 10500", screen);
		Assert.Contains(bar + "Vip: VIP: 12", screen);
		Assert.Contains(bar + "Level: Level 2", screen);
		Assert.Contains("Menu/LevelUpWindow/Level: You reached level 2!", screen);
		Assert.Equal(1, CarDataManager.NewCarUnlocked);
		screen = Session.Do("tap Menu/LevelUpWindow/OK", "tap Menu/PaneMain/SinglePlayer", "tap Menu/PaneChapter/Scroll/Chapter0/Button");
		Assert.DoesNotContain("LevelUpWindow", screen);
		Assert.Contains("Mode1/Label: Duel (new)", screen);
		Assert.Contains("Mode2/Label: Checkpoints (locked, level 3)", screen);

		Session.Restart();
		Assert.True(DataManager.Instance.carDataManager.FindCarDataByIndex(1).IsOwned);
		Assert.True(DataManager.Instance.chapterDataManager[0].modes[1].isUnlocked);
		// 300 more XP brings the saved total to 500 and level 3. Once OK is tapped, the level-up
		// window does not return after the restart.
		PlayerData.AddReward(new Reward { xp = 300 });
		Session.Do("wait 1", "tap Menu/LevelUpWindow/OK");
		screen = Session.Restart();
		Assert.Contains(bar + "Level: Level 3", screen);
		Assert.DoesNotContain("LevelUpWindow", screen);
		Assert.Equal(500, PlayerPrefs.GetInt("Xp", 0));
	}

	[Fact]
	public void AchievementsCompleteAtThresholdsAndSurviveRestart(){
		Session.StartInMenu();
		CarDataManager cars = DataManager.Instance.carDataManager;
		for(int i = 1; i < 3; i++)
			cars.FindCarDataByIndex(i).Buy();
		// Two no-damage races complete level 1 but not level 2. The third, after the restart,
		// completes level 2, so the count is saved.
		Achievs().IncrementNoDamageRaces();
		Achievs().IncrementNoDamageRaces();
		// 999999 gold falls one short of the first gold tier, and the extra 1 completes it at
		// 1,000,000. The second tier is 3,000,000.
		Achievs().AddGoldCollected(999999);
		Assert.True(Get(AchievementID.OwnedCars1).completed);
		Assert.False(Get(AchievementID.OwnedCars2).completed);
		Assert.True(Get(AchievementID.RacesWithoutDamage1).completed);
		Assert.False(Get(AchievementID.RacesWithoutDamage2).completed);
		Assert.False(Get(AchievementID.EarnedGold1).completed);

		Session.Restart();
		Assert.True(Get(AchievementID.OwnedCars1).completed);
		Assert.True(Get(AchievementID.RacesWithoutDamage1).completed);
		Achievs().IncrementNoDamageRaces();
		Achievs().AddGoldCollected(1);
		Assert.True(Get(AchievementID.RacesWithoutDamage2).completed);
		Assert.True(Get(AchievementID.EarnedGold1).completed);
		Assert.False(Get(AchievementID.EarnedGold2).completed);
	}

	[Fact]
	public void ClaimGrantsTheSumOnceAndStopsTheGlow(){
		Session.StartInMenu();
		Material glow = GameObject.Find("Menu/PaneMain/Achievements").GetComponent<AchievementsButton>().mat;
		// The button's glow speed is −1 with nothing to claim and 2 once completed rewards wait.
		Assert.Equal(-1f, glow.GetFloat("_Speed"));
		Achievs().CompleteAchievement(AchievementID.RacesWithoutDamage1);
		Achievs().CompleteAchievement(AchievementID.OwnedCars1);
		Assert.Equal(2f, glow.GetFloat("_Speed"));

		string screen = Session.Do("tap Menu/PaneMain/Achievements");
		Assert.Contains("AchievementOwnedCars1/Reward: Reward: +5000 gold +5 VIP", screen);
		Assert.Contains("AchievementOwnedCars1/State: Completed", screen);
		Assert.Contains("AchievementEarnedGold2/Title: Collect 3,000,000 gold", screen);
		// Claiming adds both rewards: OwnedCars1 gives 5000 gold and 5 VIP, so reaching 16000 and
		// 16 means RacesWithoutDamage1 gave 1000 and 1.
		screen = Session.Do("tap Menu/PaneAchievements/Claim/Button");
		Assert.Contains(bar + "Gold: Gold: 16000", screen);
		Assert.Contains(bar + "Vip: VIP: 16", screen);
		Assert.Contains("AchievementOwnedCars1/State: Claimed", screen);
		Assert.DoesNotContain("Claim/Button", screen);
		Assert.Equal(-1f, glow.GetFloat("_Speed"));
	}

	[Fact]
	public void GlobalCountsSessionsOnceARunAndTheRestInMemory(){
		Session.StartInMenu();
		// The first run counts as session 1 and the restart as 2. The game counter, balance and
		// win streak start from zero again on each run.
		Assert.Equal(1, Global.AddSession());
		Global.AddGameCount();
		Global.AddGameBalance();
		Global.AddGameBalance();
		Assert.Equal(2, Global.WonInARow);
		Global.RemoveGameBalance();
		Global.RemoveGameBalance();
		// After two wins and two losses the balance is back to 0, and the third call's return plus
		// the streak must sum to zero.
		Assert.Equal(0, Global.RemoveGameBalance() + Global.WonInARow);
		Assert.Equal(1, Global.GameCounter);
		Session.Restart();
		Assert.Equal(2, Global.Session);
		Assert.Equal(0, Global.GameCounter + Global.GameBalance + Global.WonInARow);
	}

	[Fact]
	public void SaveStringReadsBackAndABrokenOneLoadsWhatItCan(){
		Session.StartInMenu();
		Achievs().CompleteAchievement(AchievementID.GoldTrophies1);
		Achievs().MarkRewardsClaimed();
		Achievs().CompleteAchievement(AchievementID.EarnedGold1);
		string saved = PlayerPrefs.GetString("Achievs");
		Session.Restart();
		Assert.True(Get(AchievementID.GoldTrophies1).rewardClaimed);
		Assert.True(Get(AchievementID.EarnedGold1).completed);
		Assert.False(Get(AchievementID.EarnedGold1).rewardClaimed);
		Achievs().Save();
		Assert.Equal(saved, PlayerPrefs.GetString("Achievs"));

		// A malformed string still loads the entries it can read. Here FullyUpgraded2 comes back
		// claimed and RacesWithoutDamage1 completed.
		PlayerPrefs.SetString("Achievs", "1.3;1,1.x;1.8;1.9.10;1");
		PlayerPrefs.Save();
		Session.Restart();
		Assert.True(Get(AchievementID.FullyUpgraded2).rewardClaimed);
		Assert.True(Get(AchievementID.RacesWithoutDamage1).completed);
	}

	[Fact]
	public void TryCompletingOnlyOnce(){
		Session.StartInMenu();
		completions = 0;
		AchievementManager.AchievementCompleted += Count;
		Achievs().IncrementNoDamageRaces();
		// Completing directly in between means the second no-damage race finds the achievement
		// done, so the event fires once and TryCompleting returns false.
		Achievs().CompleteAchievement(AchievementID.RacesWithoutDamage1);
		Achievs().IncrementNoDamageRaces();
		Assert.Equal(1, completions);
		Assert.False(Get(AchievementID.RacesWithoutDamage1).TryCompleting());
	}

	[Fact]
	public void SpendingAtTheEdge(){
		Session.StartInMenu();
		// 10000 gold and 10 VIP are the whole starting balance. 11 VIP fails both checks and
		// spends nothing, so the exact amount then succeeds and leaves zero.
		Price all = new Price { gold = 10000, vip = 11 };
		Assert.False(PlayerData.CanSpendResources(all));
		Assert.False(PlayerData.TrySpendingResources(all));
		all.vip = 10;
		Assert.True(PlayerData.CanSpendResources(all));
		Assert.True(PlayerData.TrySpendingResources(all));
		Assert.False(PlayerData.TrySpendingResources(Price.WithGold(1)));
		Assert.Equal(0, PlayerData.Gold + PlayerData.Vip);
	}
}
