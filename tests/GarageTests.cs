/*
 * Drives the car details pane through Session command strings and asserts on the screen text each
 * sequence returns, and on saved car, player and achievement data. The pane is reached either from
 * the main Garage button or along the single-player path to a map. Each test opens with
 * Session.StartInMenu, and Session.Restart shows which changes survive a reload. The checks cover
 * browsing, unlocking and buying, repair and upgrade timers, restyling, back handling, trial and
 * store buying, and the CarData and DataProperty rules.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class GarageTests
{
	/// <summary>
	/// P carries the "tap " verb, so Next and Bar plus a button name are whole tap commands; Ok
	/// taps the shared popup's Confirm.
	/// </summary>
	const string P = "tap Menu/PaneCarDetails/", Next = P + "CarPick/Next", Ok = "tap Menu/Popup/Confirm", Bar = P + "BottomBar/";

	/// <summary>
	/// Cars are indexed from zero, while the screen counts from one: Car(0) is shown as "Car 1".
	/// </summary>
	static CarData Car(int i){
		return DataManager.Instance.carDataManager[i];
	}

	static bool Done(AchievementID id){
		return DataManager.Instance.achievementManager.achievements[(int)id].completed;
	}

	static string Garage(params string[] commands){
		Session.Do("tap Menu/PaneMain/Garage");
		return Session.Do(commands);
	}

	/// <summary>
	/// Takes chapter 0, mode 0 and map 1 to reach the same car pane, which then offers Play instead
	/// of the garage actions.
	/// </summary>
	static string RaceFlow(params string[] commands){
		Session.Do("tap Menu/PaneMain/SinglePlayer", "tap Menu/PaneChapter/Scroll/Chapter0/Button", "tap Menu/PaneMode/Modes/Mode0", "tap Menu/PaneMap/Maps/Map1");
		return Session.Do(commands);
	}

	[Fact]
	public void BrowseCyclesCars(){
		Session.StartInMenu();
		string s = Garage("wait 0");
		Assert.Contains("Name: Car 1", s);
		Assert.Contains("NitroAmount/Value: 1/3", s);
		for(int i = 1; i <= 5; i++)
			Assert.Contains("Name: Car " + (i % 5 + 1), Session.Do(Next));
		// With the upgrade window open, the Next tap leaves Car 1 in place.
		Assert.Contains("Name: Car 1", Session.Do(Bar + "Upgrades", Next));
		Session.Do("back", "back");
		s = RaceFlow("wait 0");
		Assert.Contains("Name: Car 1", s);
		Assert.Contains("BottomBar/Play]", s);
	}

	[Fact]
	public void UnlockAndBuySpendAndOwn(){
		Session.StartInMenu();
		string s = Garage(Next);
		Assert.Contains("Unlock for:", s);
		Assert.Contains("Level/Display: 2", s);
		// The player starts with 10000 gold, so Gold: 8000 means unlocking the second car cost
		// 2000 and left it owned.
		s = Session.Do(Bar + "Unlock", Ok);
		Assert.True(Car(1).IsOwned);
		Assert.Contains("Showcase/Hint", s);
		Assert.Contains("Gold: 8000", s);
		Assert.Contains("Buy for:", Session.Do(Next));
		Assert.Contains("New car!", Session.Do(Bar + "Buy", Ok));
		Assert.True(Done(AchievementID.OwnedCars1));
		// Two Next taps from Car(2) reach Car(4), which the remaining gold cannot unlock.
		s = Session.Do("back", Next, Next, Bar + "Unlock");
		Assert.Contains("You don't have enough funds", s);
		Assert.False(Car(4).IsUnlocked);
		PlayerPrefs.SetInt("Level", 6);
		PlayerPrefs.Save();
		Session.Restart();
		Session.Do("back");
		// Prev from the first car wraps to the last one, Car(4). With level 6 saved before the
		// restart, it is offered for purchase instead of unlock.
		s = Garage(P + "CarPick/Prev");
		Assert.Contains("Buy for:", s);
		Assert.Contains("Gold: 0", s);
	}

	[Fact]
	public void RepairTakesPriceAndTime(){
		Session.StartInMenu();
		// 4 of the 110 hitpoints are missing, which the pane prices at 54 gold and two seconds;
		// 10000 − 54 leaves the 9946 checked next.
		Car(0).RemainingPlayerHitpoints = 106;
		string s = Garage("wait 0");
		Assert.Contains("54 gold", s);
		Assert.Contains("Time: 0:02", s);
		s = Session.Do(Bar + "Repair", Ok);
		Assert.Contains("Gold: 9946", s);
		Assert.Contains("Time/Label: Repair", s);
		Assert.Contains("110/110", Session.Do("wait 2"));
		Car(0).RemainingPlayerHitpoints = 106;
		// Next then Prev reloads Car(0) so the pane picks up the hitpoints set directly. Skip
		// finishes the repair for one VIP, 10 down to 9.
		s = Session.Do(Next, P + "CarPick/Prev", Bar + "Repair", Ok, Bar + "Skip", Ok);
		Assert.Contains("110/110", s);
		Assert.Contains("VIP: 9", s);
		Car(0).RemainingPlayerHitpoints = 106;
		// The repair runs on the wall clock, so a 2.1 s sleep outside the engine still finishes it
		// by the time the restart loads the car.
		Car(0).StartRepair();
		Thread.Sleep(2100);
		Session.Restart();
		Assert.Equal(110, Car(0).RemainingPlayerHitpoints);
	}

	[Fact]
	public void RepairEndsWhileTheAppIsAway(){
		Session.StartInMenu();
		// Map 1 finishes after three checkpoints, so this runs a whole race that costs the car 10
		// hitpoints.
		RaceFlow(Bar + "Play", "wait 3", "damage 10", "checkpoint 0", "checkpoint 0", "checkpoint 0");
		string s = Session.Do("tap UI/RaceFinished/Menu", "tap Menu/PaneResults/Continue", "tap Menu/PaneMap/Maps/Map1", Bar + "Repair", Ok);
		Assert.Contains("Lock/Time/Display: 0:0", s);
		Assert.Contains("BottomBar/Skip]", s);
		// The repair finishes during the six suspended seconds, and Play replaces Skip.
		s = Session.Do("suspend 6");
		Assert.Contains("HitPoints/Value: 110/110", s);
		Assert.Contains("BottomBar/Play]", s);
	}

	[Fact]
	public void RestyleKeptIfOwned(){
		Session.StartInMenu();
		string s = Garage(Bar + "Respray", Bar + "ResprayDecal", Bar + "ChangeDecal");
		Assert.Contains("Colour #0000FF", s);
		Assert.Contains("colour #FFFF00", s);
		// Car(2) shows the new colour too, but after the restart only the owned Car(0) keeps its
		// changed colour index.
		Assert.Contains("Colour #0000FF", Session.Do(Next, Next, Bar + "Respray"));
		Session.Restart();
		Assert.Equal(1, Car(0).playerColorIndex);
		Assert.Equal(0, Car(2).playerColorIndex);
	}

	[Fact]
	public void BackLeavesWindowThenShowcase(){
		Session.StartInMenu();
		// Each Showcase tap toggles the hint. Back first closes the upgrade window, then the
		// showcase, then the pane.
		Assert.Contains("Hint", Garage(P + "Showcase"));
		Assert.DoesNotContain("Hint", Session.Do(P + "Showcase"));
		string s = Session.Do(P + "Showcase", Bar + "Upgrades", "back");
		Assert.DoesNotContain("UpgradeWindow", s);
		Assert.Contains("Hint", s);
		Assert.Contains("Name: Car 1", Session.Do("back"));
		Assert.Contains("PaneMain/Garage]", Session.Do("back"));
	}

	[Fact]
	public void UpgradeThenSkip(){
		Session.StartInMenu();
		Car(0).RemainingPlayerHitpoints = 99;
		// Stat types 1 to 4 are maxed out, so the hitpoints upgrade in row 0 is the last one
		// missing.
		for(int i = 1; i < 5; i++)
			Car(0).GetStatData((CarStatType)i).FullUpgrade();
		Car(0).hitPoints.currLevel = 1;
		string s = Garage(Bar + "Upgrades", P + "UpgradeWindow/Row0/Button");
		// Starting the upgrade from 130 to 150 costs 2000 gold and runs for about a minute.
		Assert.Contains("130 > 150  upgrading 0:59", s);
		Assert.Contains("Gold: 8000", s);
		// The added 10 VIP gives 20; skipping costs 12 and leaves 8. The finished upgrade shows
		// 150/150 and completes FullyUpgraded1.
		PlayerData.AddVip(10);
		s = Session.Do(P + "UpgradeWindow/Row0/Button", "back");
		Assert.Contains("150/150", s);
		Assert.Contains("VIP: 8", s);
		Assert.True(Done(AchievementID.FullyUpgraded1));
	}

	[Fact]
	public void TrialOnceAndStoreBuyUnpaid(){
		Session.StartInMenu();
		// Buy2 does not make the car owned. Offline it only shows the no-internet popup.
		RaceFlow(Next, Next, Bar + "Buy2");
		Assert.False(Car(2).IsOwned);
		Application.internetReachability = NetworkReachability.NotReachable;
		Assert.Contains("No internet connection.", Session.Do(Bar + "Buy2"));
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Assert.Contains("UI/HUD", Session.Do(Ok, Bar + "PlayTrial"));
		// The trial race spends no gold. After the restart, PlayTrial is no longer offered for
		// that car.
		Assert.Equal(10000, PlayerData.Gold);
		Session.Restart();
		Session.Do("back");
		Assert.DoesNotContain("PlayTrial", RaceFlow(Next, Next));
	}

	[Fact]
	public void CarDataRules(){
		Session.StartInMenu();
		CarData car = Car(0);
		car.RemainingPlayerHitpoints = 55;
		car.nitroData.maxSpeed.StartUpgrade();
		// GetShorterDelay reports the shorter running timer: 44 with only the nitro upgrade, 29
		// once the repair of 55 lost hitpoints starts.
		Assert.Equal(44, car.GetShorterDelay());
		car.StartRepair();
		Assert.Equal(29, car.GetShorterDelay());
		car.playerdecalsIndex = 1;
		car.Save();
		// Car(0) is saved under "Car1". After the restart the upgrade is still running, and saving
		// again writes the same string.
		string saved = PlayerPrefs.GetString("Car1");
		Session.Restart();
		Assert.True(Car(0).nitroData.maxSpeed.IsUpgrading());
		Car(0).Save();
		Assert.Equal(saved, PlayerPrefs.GetString("Car1"));

		// Saved choices past the ends of the lists load as the last entries.
		string[] fields = saved.Split(';');
		fields[8] = fields[9] = fields[10] = "99";
		PlayerPrefs.SetString("Car1", string.Join(";", fields));
		// The last-chosen car index is out of range as well, and loading must still pick a car.
		PlayerPrefs.SetInt("SavedLastCar", 99);
		PlayerPrefs.Save();
		Session.Restart();
		car = Car(0);
		Assert.Equal(car.colors[car.colors.Length - 1], car.GetCurrentParams().color);

		// A rival of a car with only the player's color takes that color.
		car.colors = new Color[]{ car.CurrentPlayerColor };
		car.playerColorIndex = 0;
		CarData._tempColors = new Color[0];
		Assert.Equal(car.colors[0], car.GetRandomParams().color);
	}

	[Fact]
	public void DataPropertyUpgradeTimer(){
		DataProperty prop = new DataProperty();
		prop.levelValues = new int[]{ 1, 2 };
		prop.levelUpgradeTimes = new int[]{ 0, 60 };
		// levelUpgradeTimes[1] is the wait for level index 1: at 60 nothing is pending yet; at 0
		// the upgrade is due at once.
		prop.StartUpgrade();
		Assert.False(prop.IsUpgradeFinishPending());
		prop.levelUpgradeTimes[1] = 0;
		prop.StartUpgrade();
		Assert.True(prop.IsUpgradeFinishPending());
		prop.FinishUpgrade();
		Assert.Equal(2, prop.CurrentValue);
		// At the top level, the next level reads as the top one.
		prop.StartUpgrade();
		Assert.Equal(2, prop.NextValue);
	}
}
