/*
 * Drives the game through Session from a fresh prefs file and checks the loader with its privacy
 * policy, the menu reached by the first back, and the exit window reached by the second.
 */
using MIVEFEN.Rater.Test02;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoaderShowsPolicyThenHandsBackToTheMenu(){
		string screen = Session.Start();
		Assert.Contains("Loader/Bar: ", screen);
		Assert.Contains("Loader/PrivacyPolicy/Text", screen);
		Assert.Contains("Menu/PlayerInfoBar/Gold: Gold: 10000", screen);
		Assert.Equal(4, NotificationsAndroid.scheduled.Count);
		Assert.True(Rater.Instance.Initialized);
		Assert.NotNull(SFXManager.Instance);

		screen = Session.Do("back");
		Assert.DoesNotContain("Loader", screen);
		Assert.Contains("Menu/PlayerInfoBar/Level: Level 1", screen);
		Assert.Contains("Menu/PaneMain/SinglePlayer", screen);
		Assert.NotNull(GameObject.Find("Menu/Music").GetComponent<AudioSource>().clip);

		screen = Session.Do("back");
		Assert.Contains("Menu/ExitWindow/Text", screen);
		Session.Do("tap Menu/ExitWindow/Quit");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void SecondStartReadsWhatTheFirstSaved(){
		Session.Start();
		// Restart keeps the prefs file that Start wrote, so both counters reach 2 only if the
		// first run saved them.
		Session.Restart();
		Assert.Equal(2, Loader.launchCnt);
		Assert.Equal(2, Global.Session);
	}
}
