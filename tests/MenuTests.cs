/*
 * Walks the menu panes through Session tap and back commands and checks the screen text, the
 * stored player gold and the race state. The tests cover the first path from single player through
 * chapter, mode and map into a race, and remembering the chosen chapter across a restart. They
 * also cover back handling, including the exit window on the main pane, and the MenuControl calls
 * that show a pane or go back to one directly.
 */
using MIVEFEN.Rater.Test02;
using UnityEngine;
using Xunit;

public class MenuTests
{
	const string single = "tap Menu/PaneMain/SinglePlayer";
	const string chapter = "tap Menu/PaneChapter/Scroll/Chapter0/Button";
	const string race = "tap Menu/PaneMode/Modes/Mode0";

	[Fact]
	public void FirstSinglePlayerGoesThroughChapterModeAndMapToTheRace(){
		Session.StartInMenu();
		string screen = Session.Do(single);
		Assert.Contains("Menu/PaneChapter/Scroll/Chapter0/Button/Label: Chapter 1", screen);
		screen = Session.Do(chapter, "tap Menu/PaneMode/Modes/Mode1");
		Assert.Contains("Mode1/Label: Duel (locked, level 2)", screen);
		screen = Session.Do(race);
		Assert.Contains("Menu/PaneMap/Maps/Map1/Label: Race Track 2, 1 lap, 300 gold", screen);

		// Spending 9800 of 10000 leaves 200, below the 300 that map 1 costs, so the tap stays on
		// the map pane behind a popup.
		PlayerData.TrySpendingResources(Price.WithGold(9800));
		screen = Session.Do("tap Menu/PaneMap/Maps/Map1");
		Assert.Contains("Menu/Popup/Message: You don't have enough funds to play this map", screen);
		Assert.Contains("[Menu/PaneMap/Maps/Map1]", screen);
		Assert.DoesNotContain("PaneCarDetails", screen);
		Assert.Equal(200, PlayerData.Gold);

		// Map 0 costs 100, and Play takes it: 200 − 100 leaves 100. The game counter, map, HUD and
		// a quieter menu music confirm that the race started.
		screen = Session.Do("tap Menu/Popup/Confirm", "tap Menu/PaneMap/Maps/Map0");
		Assert.Contains("[Menu/PaneCarDetails/BottomBar/Play]", screen);
		Assert.Equal(1, Rater.Instance.TryShowingCalls);
		AudioSource music = GameObject.Find("Menu/Music").GetComponent<AudioSource>();
		float volume = music.volume;
		screen = Session.Do("tap Menu/PaneCarDetails/BottomBar/Play");
		Assert.Contains("UI/HUD/Lap: Lap 1/3", screen);
		Assert.NotNull(GameController.instance);
		Assert.Equal(1, Global.GameCounter);
		Assert.Equal("Race Track 1", RaceData.current.map.name);
		Assert.Equal(100, PlayerData.Gold);
		Assert.True(music.volume < volume);
	}

	[Fact]
	public void SinglePlayerWithADefaultChapterShowsTheModes(){
		Session.StartInMenu();
		// Once a chapter has been picked, single player opens straight on the modes, and it still
		// does after a restart.
		string screen = Session.Do(single, chapter, "back", single);
		Assert.Contains("[Menu/PaneMode/Modes/Mode0]", screen);
		Session.Restart();
		screen = Session.Do("back", single);
		Assert.Contains("[Menu/PaneMode/Modes/Mode0]", screen);
		Assert.DoesNotContain("PaneChapter", screen);
	}

	[Fact]
	public void BackLeavesTheTopPaneAndOnMainTogglesTheExitWindow(){
		Session.StartInMenu();
		string screen = Session.Do("tap Menu/PaneMain/Options");
		Assert.DoesNotContain("PlayerInfoBar", screen);
		screen = Session.Do("back");
		Assert.Contains("[Menu/PaneMain/SinglePlayer]", screen);
		Assert.Contains("Menu/PlayerInfoBar/Gold", screen);

		// The touch and the Escape press both come before the next update; after a second the
		// options pane is the one shown.
		GameObject.Find("Menu/PaneMain/Options").GetComponent<Touchable>().OnTouchUp();
		Input.PressKey(KeyCode.Escape);
		screen = Session.Do("wait 1");
		Assert.Contains("[Menu/PaneOptions/Music]", screen);

		// The first back leaves options. On the main pane back opens the exit window, a second
		// back closes it, and Quit sets QuitRequested.
		screen = Session.Do("back", "back");
		Assert.Contains("Menu/ExitWindow/Text", screen);
		screen = Session.Do("back");
		Assert.DoesNotContain("ExitWindow", screen);
		Session.Do("back", "tap Menu/ExitWindow/Quit");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ShopAchievementsAndRewardsOpenAndBackReturns(){
		Session.StartInMenu();
		string screen = Session.Do("tap Menu/PaneMain/Shop");
		Assert.Contains("Menu/PaneShop/Items/Item0/Label: VipPack1", screen);
		screen = Session.Do("tap Menu/PaneShop/TopBar/Back", "tap Menu/PaneMain/Achievements");
		Assert.Contains("Menu/PaneAchievements/List/", screen);
		screen = Session.Do("back", single, chapter, race, "tap Menu/PaneMap/Rewards");
		Assert.Contains("Menu/PaneRewards/Mode: Race rewards", screen);
		Assert.Contains("Menu/PaneRewards/Map0: Race Track 1: 1st +1000 gold", screen);
		screen = Session.Do("back");
		Assert.Contains("[Menu/PaneMap/Maps/Map0]", screen);
	}

	[Fact]
	public void PaneStackDropsSkipsAndReplaces(){
		Session.StartInMenu();
		Session.Do(single, chapter, race);
		// Showing the mode pane this way means back returns to the main pane, with no chapter or
		// map pane left behind it.
		MenuControl.instance.ShowPane(PaneType.ChooseMode, false);
		string screen = Session.Do("wait 1");
		Assert.Contains("[Menu/PaneMode/Modes/Mode0]", screen);
		screen = Session.Do("back");
		Assert.Contains("[Menu/PaneMain/SinglePlayer]", screen);

		Session.Do("tap Menu/PaneMain/Options");
		// GoBackTo the shop, which was never opened, replaces options with the shop, and back from
		// there reaches the main pane.
		MenuControl.instance.GoBackTo(PaneType.Shop);
		screen = Session.Do("wait 1");
		Assert.Contains("[Menu/PaneShop/Items/Item0]", screen);
		Assert.DoesNotContain("PaneOptions", screen);
		screen = Session.Do("back");
		Assert.Contains("[Menu/PaneMain/SinglePlayer]", screen);
	}
}
