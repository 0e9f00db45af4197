/*
 * Checks the menu scene against the files, logs and engine state it is expected to change. The
 * tests cover settings saved on quit and read back, a cut-short save file, and each lesson loading
 * its level after the fade. They also cover the info screen, the more-apps calls, the sound
 * toggle, Escape, the file path helpers and the clock. Every test starts with Scenes.Start.
 * Platform and path settings stay in effect for the rest of a test once they are set.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Reads the save file in the test folder dir; the tests expect it to be empty until the menu
	/// quits.
	/// </summary>
	string SaveData { get { return File.ReadAllText(dir + "/SaveData.xml"); } }

	[Fact]
	public void OpeningSavesSettingsOnQuitAndReadsThemBack ()
	{
		Scenes.Start("menu");
		Assert.Equal(0f, ScreenFade.CurrentAlpha);
		// Opening alone must leave the file empty; only quitting writes the settings.
		Assert.Equal("", SaveData);
		Assert.Contains("Chartboost: cacheMoreApps", Log);
		Assert.Contains("AdMob: createBanner Banner BOTTOM_CENTER", Log);

		// The click turns the toggle off, so the quit is expected to save soundOnOff as 0.
		Type("click Sound", "quit");
		Assert.Contains("<soundOnOff>0</soundOnOff>", SaveData);
		Assert.Contains("<numberSprites>21</numberSprites>", SaveData);

		// Pause is reset so that the next assertion shows the reloaded setting pausing audio
		// again.
		AudioListener.pause = false;
		Scenes.Start("menu");
		Assert.False(Find<UIToggle>("Sound").value);
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void ASaveFileCutShortKeepsTheDefaultsAndIsWrittenAnewOnQuit ()
	{
		// The file breaks off inside a tag. The menu is expected to keep its default of sound on,
		// still reach the banner, and write a complete file on quit.
		File.WriteAllText(dir + "/SaveData.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?><userdata><_iUser><name>User</name><soundOnOff>0</sou");
		Scenes.Start("menu");
		Assert.True(Find<UIToggle>("Sound").value);
		Assert.Contains("AdMob: createBanner Banner BOTTOM_CENTER", Log);

		Type("quit");
		Assert.Contains("<soundOnOff>1</soundOnOff>", SaveData);
		Assert.EndsWith("</userdata>", SaveData);
	}

	[Fact]
	public void EachLessonLoadsItsLevelOneSecondAfterTheFade ()
	{
		string[] lessons = { "bt_timeTable", "bt_Puzzles", "bt_addition", "bt_subtraction", "bt_divide", "bt_count1to10", "bt_count1to20", "bt_time", "bt_Memory" };
		// Levels 1 to 9 follow the button order, so lessons[level - 1] loads that level.
		for (int level = 1; level <= 9; level++)
		{
			Scenes.Start("menu");
			// At 0.9 s the fade has reached alpha 1 but level 0 is still loaded. The extra 0.1 s
			// reaches the 1 s mark and loads the lesson's level.
			Type("click " + lessons[level - 1], "wait 0.9");
			Assert.Equal(1f, ScreenFade.CurrentAlpha);
			Assert.Equal(0, Engine.loadedLevel);
			Type("wait 0.1");
			Assert.Equal(level, Engine.loadedLevel);
			// Only level 8 has a builder, so bt_ClickMe exists only after that lesson.
			Assert.Equal(level == 8, GameObject.Find("bt_ClickMe") != null);
		}
	}

	[Fact]
	public void InfoScreenHidesTheMenuAndHomeBringsItBack ()
	{
		Scenes.Start("menu");
		Camera camera = Find<Camera>("Camera");
		// The colour is kept so the test can check that Home restores it after the info screen
		// turns it black.
		Color first = camera.backgroundColor;
		Type("click bt_about");
		Assert.False(GameObject.Find("clock").activeSelf);
		Assert.False(GameObject.Find("buttons").activeSelf);
		Assert.True(GameObject.Find("infoUI").activeSelf);
		Assert.Equal(Color.black, camera.backgroundColor);

		Type("click bt_Home");
		Assert.True(GameObject.Find("clock").activeSelf);
		Assert.True(GameObject.Find("buttons").activeSelf);
		Assert.False(GameObject.Find("infoUI").activeSelf);
		Assert.Equal(first, camera.backgroundColor);
	}

	[Fact]
	public void MoreAppsButtonsShowChartboostsPage ()
	{
		Scenes.Start("menu");
		// Calls made while opening are dropped, so each button is expected to add exactly
		// cacheMoreApps and then showMoreApps.
		ChartboostAndroid.asked.Clear();
		Type("click bt_moreApps", "click bt_about", "click bt_AppsMore");
		Assert.Equal(new[] { "cacheMoreApps", "showMoreApps", "cacheMoreApps", "showMoreApps" }, ChartboostAndroid.asked);
	}

	[Fact]
	public void SoundToggleSwitchesAudioBothWays ()
	{
		Scenes.Start("menu");
		Type("click Sound");
		Assert.True(AudioListener.pause);
		Type("click Sound");
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void EscapeQuitsAndSavesOnAndroidOnly ()
	{
		// The platform is still the default LinuxPlayer here, so Escape must neither quit nor
		// save.
		Scenes.Start("menu");
		Type("key Escape");
		Assert.False(Engine.quit);
		Assert.Equal("", SaveData);

		// Application.platform keeps its value across Scenes.Start, so the menu rebuilt here runs
		// as Android.
		Application.platform = RuntimePlatform.Android;
		Scenes.Start("menu");
		Type("key Escape");
		Assert.True(Engine.quit);
		Assert.Contains("<soundOnOff>1</soundOnOff>", SaveData);
	}

	[Fact]
	public void FileHelpersUseEachPlatformsFolder ()
	{
		Scenes.Start("menu");
		menu m = UnityEngine.Object.FindObjectsOfType<menu>()[0];
		// Only the first line is expected back, and a missing file must give null.
		m.writeStringToFile("first\nsecond", "notes.txt");
		Assert.Equal("first", m.readStringFromFile("notes.txt"));
		Assert.Equal(dir + "/notes.txt", m.pathForDocumentsFile("notes.txt"));
		Assert.Null(m.readStringFromFile("missing.txt"));

		// Android is expected to keep the path it gave before persistentDataPath changed, and
		// WindowsEditor to follow the new persistentDataPath. iPhone is expected to go from
		// dataPath up past Game.app/Data into a Documents folder.
		Application.persistentDataPath = dir + "/files";
		Application.platform = RuntimePlatform.Android;
		Assert.Equal(dir + "/notes.txt", m.pathForDocumentsFile("notes.txt"));
		Application.platform = RuntimePlatform.WindowsEditor;
		Assert.Equal(dir + "/files/notes.txt", m.pathForDocumentsFile("notes.txt"));
		Application.dataPath = dir + "/App/Game.app/Data";
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.Equal(dir + "/App/Documents/notes.txt", m.pathForDocumentsFile("notes.txt"));
	}

	[Fact]
	public void ClockShowsTheHourOfTheDay ()
	{
		Scenes.Start("menu");
		Type("wait 0.1");
		// 30 degrees per hour, turned backwards. At 15:00, 15 % 12 = 3 gives 360 - 90 = 270. At
		// noon, 360 % 360 gives 0, which matches eulerAngles never reporting 360.
		Assert.Equal((360 - 30 * (DateTime.Now.Hour % 12)) % 360, Find<UISprite>("hour_hand").transform.localRotation.eulerAngles.z);
	}
}
