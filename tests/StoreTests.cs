/*
 * Tests the shop, purchase grants, interstitial cadence and rewarded video by driving the game
 * through Session and the Unibiller and MoPubUniversal doubles in this process. The fields fired
 * and ran count event callbacks and ad actions. xUnit builds a new instance for each test, so both
 * counts start at zero.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
	const string shop = "tap Menu/PaneMain/Shop";
	int fired;

	void Fired(StoreItemID id, int value){
		fired++;
	}

	void Failed(Unibill.PurchaseFailedEvent e){
		fired++;
	}

	static CarData Car(CarModel model){
		return DataManager.Instance.carDataManager.FindCarByModel(model);
	}

	[Fact]
	public void ShopListsPacksAndAnUnpaidPurchaseGrantsNothing(){
		Session.StartInMenu();
		Unibiller.onPurchaseFailed += Failed;
		string screen = Session.Do(shop);
		Assert.Contains("Menu/PaneShop/Items/Item0/Label: VipPack1: $0.99", screen);
		Assert.Contains("Menu/PaneShop/Items/Item5/Label: GoldPack3: $11.99", screen);
		// No purchase was completed in advance, so this tap ends in a purchase failure: VIP stays
		// at 10 and Failed counts one.
		screen = Session.Do("tap Menu/PaneShop/Items/Item1");
		Assert.Contains("Menu/PlayerInfoBar/Vip: VIP: 10", screen);
		Assert.Equal(1, fired);
		Assert.False(StoreManager.IsLocked);

		// With the store locked, a second tap raises no failure event, so the count stays at 1.
		StoreManager.IsLocked = true;
		Session.Do("tap Menu/PaneShop/Items/Item1");
		Assert.Equal(1, fired);
	}

	[Fact]
	public void CompletedPurchaseAndRestoreGrantPacksAndPremium(){
		Session.StartInMenu();
		StoreManager.ItemPurchasedEvent += Fired;
		Session.Do(shop);
		// Marking the next purchase as completed makes Item1 raise VIP from 10 to 160 and set the
		// Premium pref.
		Unibiller.CompleteNextPurchase();
		string screen = Session.Do("tap Menu/PaneShop/Items/Item1");
		Assert.Contains("Menu/PlayerInfoBar/Vip: VIP: 160", screen);
		Assert.Equal(1, fired);
		Assert.Equal(1, PlayerPrefs.GetInt("Premium", 0));

		// Restores grant like purchases and raise ItemPurchasedEvent each time: vip2 adds 150 to
		// reach 310, and gold1 adds 250000 to the start 10000.
		StoreManager.OnItemRestored("vip2");
		StoreManager.OnItemRestored("gold1");
		Assert.Equal(310, PlayerData.Vip);
		Assert.Equal(260000, PlayerData.Gold);
		Assert.Equal(3, fired);
	}

	[Fact]
	public void StoreIdsMapToTheirGrants(){
		Session.StartInMenu();
		StoreItemID[] packs = { StoreItemID.VipPack1, StoreItemID.VipPack2, StoreItemID.VipPack3,
			StoreItemID.GoldPack1, StoreItemID.GoldPack2, StoreItemID.GoldPack3, StoreItemID.GoldPackFree };
		// The totals are cumulative: the VIP packs add 10, 150 and 500, then the gold packs add
		// 250000, 875000 and 1500000, and the free pack adds 2500.
		int[] vip = { 20, 170, 670, 670, 670, 670, 670 };
		int[] gold = { 10000, 10000, 10000, 260000, 1135000, 2635000, 2637500 };
		for(int i = 0; i < packs.Length; i++){
			Unibiller.CompleteNextPurchase();
			StoreManager.PurchaseItem(packs[i]);
			Assert.Equal(vip[i], PlayerData.Vip);
			Assert.Equal(gold[i], PlayerData.Gold);
			// Only the first pack, VipPack1, leaves the player without premium.
			Assert.Equal(i > 0, PlayerData.IsPremium());
		}

		Session.Do("tap Menu/PaneMain/Garage");
		string[] ids = { "CAR2", "CAR3", "CAR4", "CAR5", "CAR1UPGRADE", "CAR2UPGRADE", "CAR3UPGRADE",
			"CAR4UPGRADE", "CAR5UPGRADE", "UnlockDuel", "UnlockCheckpoints", "UnlockElimination" };
		// The first four ids unlock cars and the next five fully upgrade them, paired by index;
		// for example, CAR2 checks Car5 and CAR1UPGRADE checks Car1.
		CarModel[] cars = { CarModel.Car5, CarModel.Car2, CarModel.Car3, CarModel.Car4,
			CarModel.Car1, CarModel.Car5, CarModel.Car2, CarModel.Car3, CarModel.Car4 };
		GameModeData[] modes = DataManager.Instance.chapterDataManager.chapters[0].modes;
		for(int i = 0; i < ids.Length; i++){
			Unibiller.CompleteNextPurchase();
			Unibiller.initiatePurchase(ids[i]);
			// The last three ids unlock modes 1 to 3 of chapter 0, since i - 8 runs from 1 to 3
			// for i from 9 to 11.
			if(i < 4)
				Assert.True(Car(cars[i]).IsOwned);
			else if(i < 9)
				Assert.True(Car(cars[i]).IsFullyUpgraded());
			else
				Assert.True(modes[i - 8].isUnlocked);
		}
	}

	int ran;

	void Action(){
		ran++;
	}

	[Fact]
	public void EvenRaceReturnShowsALoadedInterstitial(){
		// Restart makes this a second launch. A race followed by a return to the menu shows the
		// filled interstitial, so it is no longer ready, and exactly one interstitial request is
		// recorded.
		Session.Start();
		Session.Restart();
		Session.Do("back");
		MoPubUniversal.FillInterstitial(AdManager.gameInterstitialId);
		MoPubUniversal.FillVideo(AdManager.videoAdUnitId);
		string screen = Session.Do("tap Menu/PaneMain/SinglePlayer", "tap Menu/PaneChapter/Scroll/Chapter0/Button",
			"tap Menu/PaneMode/Modes/Mode0", "tap Menu/PaneMap/Maps/Map0", "tap Menu/PaneCarDetails/BottomBar/Play",
			"wait 3", "tap UI/PauseButton", "tap UI/PauseWindow/Menu");
		Assert.Contains("[Menu/PaneMain/InstantVideo]", screen);
		Assert.DoesNotContain("InstantVideo/Promo", screen);
		Assert.False(MoPubUniversal.IsInterstitialReady(AdManager.gameInterstitialId));
		Assert.Single(MoPubUniversal.requestedInterstitials);
	}

	[Fact]
	public void InterstitialCadence(){
		Session.Start();
		Session.Restart();
		Session.Do("back");
		string id = AdManager.gameInterstitialId;
		MoPubUniversal.FillInterstitial(id);
		// Every return runs the action. The first return shows the filled interstitial, and after
		// three returns two requests are recorded.
		AdManager.CameBackFromGame(Action);
		Assert.False(MoPubUniversal.IsInterstitialReady(id));
		AdManager.CameBackFromGame(Action);
		AdManager.CameBackFromGame(Action);
		Assert.Equal(3, ran);
		Assert.Equal(2, MoPubUniversal.requestedInterstitials.Count);

		// While backFromRater is set, a return leaves gameCount at 3.
		AdManager.instance.backFromRater = true;
		AdManager.CameBackFromGame(Action);
		Assert.Equal(3, AdManager.gameCount);
		AdManager.instance.backFromRater = false;
		// After AppRated, a filled interstitial stays ready across a return.
		AdManager.instance.AppRated();
		MoPubUniversal.FillInterstitial(id);
		AdManager.CameBackFromGame(Action);
		Assert.True(MoPubUniversal.IsInterstitialReady(id));

		// A premium player also keeps the interstitial unshown, while the action still runs,
		// making six runs in six calls.
		PlayerData.SetPremium();
		AdManager.CameBackFromGame(Action);
		Assert.Equal(6, ran);
		Assert.True(MoPubUniversal.IsInterstitialReady(id));
	}

	[Fact]
	public void RewardedVideoGrantsTheFreePack(){
		Session.Start();
		MoPubUniversal.FillVideo(AdManager.videoAdUnitId);
		Assert.DoesNotContain("InstantVideo", Program.Screen());
		string screen = Session.Do("back");
		Assert.Contains("[Menu/PaneMain/InstantVideo]", screen);
		Assert.DoesNotContain("InstantVideo", Session.Do("tap Menu/PaneMain/Achievements"));

		// The button hides on other panes and returns after back and a one-second wait.
		Assert.Contains("[Menu/PaneMain/InstantVideo]", Session.Do("back", "wait 1"));
		Session.Do("tap Menu/PaneMain/InstantVideo");
		Assert.True(MoPubUniversal.IsShowingVideo);
		// A finished video adds 2500 to the start 10000 and requests the next video. An unfinished
		// one grants nothing.
		MoPubUniversal.FinishVideo(true);
		Assert.Equal(12500, PlayerData.Gold);
		Assert.Equal(2, MoPubUniversal.requestedVideos.Count);

		MoPubUniversal.FillVideo(AdManager.videoAdUnitId);
		Session.Do("tap Menu/PaneMain/InstantVideo");
		MoPubUniversal.FinishVideo(false);
		Assert.Equal(12500, PlayerData.Gold);
	}
}
