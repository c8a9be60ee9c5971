/*
 * Checks the options pane and the sound it drives. Taps cycle values that are saved and read back
 * on restart, loading clamps bad prefs, and music and button sounds follow the volumes and mute.
 * Music also changes clips when a track ends and fades for a race. Each start schedules four
 * weekly reminders through NotificationsAndroid.
 */
using System;
using UnityEngine;
using Xunit;

public class OptionsTests
{
	const string pane = "Menu/PaneOptions/";

	static string Race(){
		return Session.Do("tap Menu/PaneMain/SinglePlayer", "tap Menu/PaneChapter/Scroll/Chapter0/Button", "tap Menu/PaneMode/Modes/Mode0", "tap Menu/PaneMap/Maps/Map0", "tap Menu/PaneCarDetails/BottomBar/Play");
	}

	/// <summary>
	/// Calls the Touchable handlers directly, skipping Session's command handling, so the test
	/// controls exactly when the touch lands.
	/// </summary>
	static void Touch(string path){
		Touchable touchable = GameObject.Find(path).GetComponent<Touchable>();
		touchable.OnTouchDown();
		touchable.OnTouchUp();
	}

	[Fact]
	public void PaneChangesOptionsAndARestartReadsThem(){
		Session.StartInMenu();
		string screen = Session.Do("tap Menu/PaneMain/Shop", "tap Menu/PaneShop/TopBar/Options", "tap " + pane + "Steering", "tap " + pane + "Camera", "tap " + pane + "Units", "tap " + pane + "Mute");
		// Mute on reports music as 0%. The next Music tap goes from the stored 75% to 100%, and
		// two Sound taps bring sound to 0%.
		Assert.Contains(pane + "Music/Label: Music: 0%", screen);
		Assert.Contains(pane + "Mute/Label: Mute: On", screen);
		Assert.Contains(pane + "Steering/Label: Steering: Buttons", screen);
		screen = Session.Do("tap " + pane + "Music", "tap " + pane + "Sound", "tap " + pane + "Sound");
		Assert.Contains(pane + "Music/Label: Music: 100%", screen);
		Assert.Contains(pane + "Sound/Label: Sound: 0%", screen);
		Assert.Contains(pane + "Mute/Label: Mute: Off", screen);

		// After this restart, camera and units read back, but music shows 75% again. After tapping
		// Music and leaving through Back, the next restart reads 1.
		Session.Restart();
		screen = Session.Do("back", "tap Menu/PaneMain/Options");
		Assert.Contains(pane + "Music/Label: Music: 75%", screen);
		Assert.Contains(pane + "Camera/Label: Camera: Far", screen);
		Assert.Contains(pane + "Units/Label: Units: MPH", screen);

		Session.Do("tap " + pane + "Music", "tap " + pane + "TopBar/Back");
		Session.Restart();
		Assert.Equal(1f, Options.MusicVolume);
	}

	[Fact]
	public void LoadClampsVolumesAndDropsTiltTheDeviceLacks(){
		Session.Start();
		// Out-of-range volumes load clamped into 0..1: 5 becomes 1 and −1 becomes 0. A saved Tilt
		// steering loads as Buttons.
		PlayerPrefs.SetFloat("OptionsMusicVol", 5);
		PlayerPrefs.SetFloat("OptionsSoundVol", -1);
		PlayerPrefs.SetInt("SteeringMethod", (int)SteeringMethod.Tilt);
		PlayerPrefs.Save();
		Session.Restart();
		Assert.Equal(1f, Options.MusicVolume);
		Assert.Equal(0f, Options.SoundVolume);
		Assert.Equal(SteeringMethod.Buttons, Options.SteeringMethod);
	}

	[Fact]
	public void MusicStartsWithTheMenuPlaysOnFollowsVolumeAndFadesForARace(){
		Session.Start();
		AudioSource music = GameObject.Find("Menu/Music").GetComponent<AudioSource>();
		// No music plays until the first back; then it plays at 0.75.
		Assert.Null(music.clip);
		Session.Do("back");
		AudioClip first = music.clip;
		Assert.True(music.isPlaying);
		Assert.Equal(0.75f, music.volume);
		// Waiting one second past the clip's length shows a different clip playing.
		Session.Do("wait " + (first.length + 1));
		Assert.NotSame(first, music.clip);
		Assert.True(music.isPlaying);

		Session.Do("tap Menu/PaneMain/Options", "tap " + pane + "Music");
		Assert.Equal(1f, music.volume);
		Session.Do("tap " + pane + "Mute");
		Assert.Equal(0f, music.volume);
		Session.Do("tap " + pane + "Mute", "tap " + pane + "TopBar/Back");
		Race();
		// Starting the race brings the music down from 1 to between 0.7 and 0.8.
		Assert.InRange(music.volume, 0.7f, 0.8f);
		Session.Do("wait 3", "tap UI/PauseButton", "tap UI/PauseWindow/Menu");
		Assert.True(GameObject.Find("Menu/Music").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void MenuButtonSoundPlaysWhileInputIsOnAtTheSoundVolume(){
		Session.StartInMenu();
		SFXManager sfx = SFXManager.Instance;
		// The button sound starts at 0.6 and follows the sound volume. One Sound tap raises it to
		// 0.8, seen here on bonusSound, and mute sets it to 0.
		Assert.Equal(0.6f, sfx.buttonSound.volume, 3);
		Touch("Menu/PaneMain/Options");
		Assert.True(sfx.buttonSound.isPlaying);
		// A second touch 0.4 s after the Options touch, before the pane has had a second to open,
		// finds the button sound not playing.
		Engine.Run(0.4f);
		Touch("Menu/PaneMain/Shop");
		Assert.False(sfx.buttonSound.isPlaying);

		Session.Do("wait 1", "tap " + pane + "Sound");
		Assert.Equal(0.8f, sfx.bonusSound.volume, 3);
		Session.Do("tap " + pane + "Mute");
		Assert.Equal(0f, sfx.buttonSound.volume);
	}

	[Fact]
	public void EachStartSetsFourWeeklyRemindersOnTheNextWeekdayAt17(){
		DateTime before = DateTime.Now;
		Session.Start();
		DateTime after = DateTime.Now;
		DayOfWeek[] days = { DayOfWeek.Wednesday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday };
		Assert.Equal(4, NotificationsAndroid.scheduled.Count);
		for(int id = 0; id < 4; id++){
			NotificationsAndroid.Scheduled reminder = NotificationsAndroid.scheduled[id];
			Assert.Equal(days[id], reminder.fireDate.DayOfWeek);
			Assert.Equal(new TimeSpan(17, 0, 0), reminder.fireDate.TimeOfDay);
			// Each reminder is at least four hours and at most a week plus four hours after the
			// start, and repeats every 604800000 ms, which is seven days.
			Assert.True(reminder.fireDate >= before.AddHours(4));
			Assert.True(reminder.fireDate <= after.AddDays(7).AddHours(4));
			Assert.Equal(604800000L, reminder.intervalMs);
			Assert.Equal("Opponents are Waiting", reminder.title);
			Assert.Equal("Show Them Who's Boss!", reminder.message);
		}
	}
}
