/*
 * Drives the map scene with clicks and key presses through Say, and runs EngineHost time so window
 * animations finish before checking scales, closed flags, PlayerPrefs and logged text. Each test
 * calls StartOnTheMap first and ends by checking that the engine recorded no exceptions.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The main map's settings and small jobs: the sound and music switches, rate us, the achievements window and the
// postcard (the screenshot button, locked below level 14, and sharing the picture).
public class SettingsTests : EngineTest
{
	[Fact]
	public void TheSettingsSwitchTheSoundAndTheMusic()
	{
		StartOnTheMap();
		Transform panel = GameObject.Find("SettingsPanel").transform;
		Say("click", "SettingsButton");
		// The panel scales in over time, so one second lets it reach full size before checking for
		// Vector3.one.
		EngineHost.RunSeconds(1f);
		Assert.Equal(Vector3.one, panel.localScale);
		// AudioListener.pause is global engine state, and the finally block clears it so a failed
		// assertion cannot leave later tests muted.
		try
		{
			Say("click", "SoundButton");
			Assert.True(AudioListener.pause);
			Assert.Equal(1, PlayerPrefs.GetInt("SoundOff"));
			Say("click", "MusicButton");
			Assert.Equal(1, PlayerPrefs.GetInt("MusicOff"));

			Say("click", "SoundButton");
			Assert.False(AudioListener.pause);
			// The second sound click stores 2 rather than 0, while music moves between 1 and 0.
			Assert.Equal(2, PlayerPrefs.GetInt("SoundOff"));
			Say("click", "MusicButton");
			Assert.Equal(0, PlayerPrefs.GetInt("MusicOff"));
		}
		finally { AudioListener.pause = false; }

		Say("click", "SettingsClose");
		EngineHost.RunSeconds(1f);
		Assert.Equal(Vector3.zero, panel.localScale);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheBackKeyOpensTheExitDialogEachTime()
	{
		StartOnTheMap();
		// The daily reward has to be claimed so that the back key reaches the exit dialog rather
		// than a queued popup.
		Say("click", "DailyClaim");   // the queue's window first
		EngineHost.RunSeconds(2f);
		Say("click", "ClaimReward");
		EngineHost.RunSeconds(3f);
		WindowAnimation exit = GameObject.Find("ExitWindow").GetComponent<WindowAnimation>();
		// Two rounds check that the dialog opens again after ExitNo has closed it.
		for (int i = 0; i < 2; i++)
		{
			Say("key", "Escape");
			EngineHost.RunSeconds(1f);
			Assert.False(exit.IsClosed);
			Assert.Equal(Vector3.one, exit.transform.localScale);
			// Both the window and its inner Panel must be at full scale after reopening.
			Assert.Equal(Vector3.one, exit.transform.Find("Panel").localScale);
			Say("click", "ExitNo");
			EngineHost.RunSeconds(1f);
			Assert.True(exit.IsClosed);
		}
		// a window opened again while it closes is listed once, so once closed the back key still reaches the dialog
		Say("click", "StoreButton");
		EngineHost.RunSeconds(1f);
		Say("click", "StoreClose");
		// No time runs between StoreClose and this click, so the store reopens while its close
		// animation is still playing.
		Say("click", "StoreButton");
		EngineHost.RunSeconds(1f);
		Say("click", "StoreClose");
		EngineHost.RunSeconds(1f);
		Say("key", "Escape");
		EngineHost.RunSeconds(1f);
		Assert.False(exit.IsClosed);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void RateUsAsksForARating()
	{
		StartOnTheMap();
		Say("click", "SettingsButton");
		EngineHost.RunSeconds(1f);
		// Logged captures the output of the click, and the rate box is checked only through its
		// log line.
		string log = Logged(() => Say("click", "RateButton"));
		Assert.Contains("[RateBox] show the rate dialog", log);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AchievementsSavedBeforeMoreWereAddedKeepTheirProgress()
	{
		// Seeds a two-entry save, shorter than the database's achievement list, before the map
		// loads it.
		PlayerPrefsX.SetIntArray("Achivements", new[] { 7, 3 });
		PlayerPrefsX.SetIntArray("AchivementsClaim", new[] { 1, 0 });
		StartOnTheMap();
		int[] saved = PlayerPrefsX.GetIntArray("Achivements");
		Assert.Equal(GameControll.instance.dataBase.achivements.Length, saved.Length);
		// The lengthened array keeps the two saved values in front, and the range compares only
		// those.
		Assert.Equal(new[] { 7, 3 }, saved[..2]);
		Assert.Equal(new[] { 1, 0 }, PlayerPrefsX.GetIntArray("AchivementsClaim")[..2]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheAchievementsWindowListsEveryAchievement()
	{
		StartOnTheMap();
		Say("click", "SettingsButton");
		EngineHost.RunSeconds(1f);
		Say("click", "AchievementsButton");
		EngineHost.RunSeconds(1f);
		GameObject window = GameObject.Find("AchievementsWindow");
		Assert.False(window.GetComponent<WindowAnimation>().IsClosed);
		int count = GameControll.instance.dataBase.achivements.Length;
		Assert.Equal(count, window.GetComponentsInChildren<AchivementCard>().Length);
		int granted = 0;
		// Builds the expected label from achivementGranted; for example, 3 granted out of 20 gives
		// "3/20".
		for (int i = 0; i < count; i++) if (GameControll.instance.dataBase.achivementGranted(i)) granted++;
		Assert.Equal(granted + "/" + count, GameObject.Find("TotalCount").GetComponent<UnityEngine.UI.Text>().text);

		Say("click", "AchievementsClose");
		EngineHost.RunSeconds(1f);
		// GameObject.Find skips inactive objects, so after closing, the window must be gone or
		// inactive rather than only scaled down.
		Assert.Null(GameObject.Find("AchievementsWindow"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheScreenshotButtonIsLockedBelowLevel14()
	{
		StartOnTheMap();
		Assert.True(GameObject.Find("ScreenshotButton").transform.Find("Lock").gameObject.activeSelf);
		Say("click", "ScreenshotButton");
		EngineHost.RunSeconds(1f);
		Assert.Null(GameObject.Find("PostcardWindow"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ThePostcardIsTakenAndShared()
	{
		string cache = Path.Combine(dataPath, "cache");
		// Starting at level 14 unlocks the screenshot button that the previous test finds locked.
		StartOnTheMap(14);
		Say("click", "ScreenshotButton");
		EngineHost.RunSeconds(1f);
		Assert.False(GameObject.Find("PostcardWindow").GetComponent<WindowAnimation>().IsClosed);

		string log = Logged(() => { Say("click", "PostcardShare"); EngineHost.RunSeconds(1f); });
		// The shared picture is expected in the cache folder under the data path, and the share
		// log must name that exact path.
		string picture = Path.Combine(cache, "shared img.png");
		Assert.True(File.Exists(picture));
		Assert.Contains("[NativeShare] share subject", log);
		Assert.Contains(picture, log);
		Assert.Null(GameObject.Find("PostcardWindow"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
