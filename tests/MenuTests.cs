/*
 * Walks the menu flow from the splash screen onward: the wait before the menu, default and
 * previously saved values, music and mute, the settings panel, the game-mode choices, and where
 * each level-selection button leads. Each test starts with Fresh.Start, so static state begins
 * new. AtMenu additionally waits 3.5 s so the buttons are ready to tap. Taps go through Player.Do,
 * and the helper asserts the reply, so a tap that does not land fails at that line.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The reply must be exactly "tapped &lt;name&gt;"; any other answer means the tap missed.
	/// </summary>
	static void Tap(string name) { Assert.Equal("tapped " + name, Player.Do("tap " + name)); }
	/// <summary>
	/// activeInHierarchy treats an object as inactive when any of its parents is inactive.
	/// </summary>
	static bool Active(string name) { return Engine.Find(name).activeInHierarchy; }
	static string Level { get { return Application.loadedLevelName; } }

	/// <summary>A new run waited into the menu with its buttons grown in.</summary>
	static void AtMenu() { Fresh.Start(); Engine.Run(3.5f); }

	[Fact]
	public void Splash_LoadsMenuAfterItsWait()
	{
		Fresh.Start();
		// The splash is still shown at 0.25 s and the menu has loaded by 0.35 s, so the splash's
		// wait ends between the two.
		Engine.Run(0.25f);
		Assert.Equal("Splash", Level);
		Engine.Run(0.1f);
		Assert.Equal("MainMenu", Level);
		Assert.NotNull(Object.FindObjectOfType<MenuPage>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Menu_NewSave_Music_Settings_Play()
	{
		AtMenu();
		// The first-run saved values are distance 0, coins 100, keys 3 and missions unlocked 1.
		Assert.Equal(new[] { 0, 100, 3, 1 }, new[] { PlayerPrefs.GetInt("Distance"), PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("Keys"), PlayerPrefs.GetInt("missionsUnlocked") });
		AudioSource music = BGSoundManager.Instance.audio;
		Assert.True(music.isPlaying && music.clip.name == "Menu_BG");
		// Tapping Settings opens the panel and hides the menu. A second tap on Settings, or a tap
		// on CloseButton, reverses this.
		Tap("Settings");
		Assert.True(Active("SettingsManager") && !Active("MenuPageManager"));
		Engine.Run(1);
		Tap("Settings");
		Assert.True(!Active("SettingsManager") && Active("MenuPageManager"));
		Tap("Settings");
		Engine.Run(1);
		Tap("CloseButton");
		Assert.True(!Active("SettingsManager") && Active("MenuPageManager"));
		Tap("PlayButton");
		// The level does not change immediately: it is still MainMenu at 0.3 s and becomes
		// selectYourGameMode by 0.5 s.
		Engine.Run(0.3f);
		Assert.Equal("MainMenu", Level);
		Engine.Run(0.2f);
		Assert.Equal("selectYourGameMode", Level);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Menu_KeepsSavedValues_BoardsSignInBeforeShowing()
	{
		Fresh.Start();
		// Values saved before the menu starts must survive its setup, while Keys, which was not
		// set, still gets its default of 3.
		PlayerPrefs.SetInt("Coins", 7);
		PlayerPrefs.SetInt("missionsUnlocked", 5);
		var log = new List<string>();
		Debug.Output = log.Add;
		Engine.Run(3.5f);
		Assert.Equal(7, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(5, PlayerPrefs.GetInt("missionsUnlocked"));
		Assert.Equal(3, PlayerPrefs.GetInt("Keys"));
		// The first Lboards tap only signs in; no leaderboard is shown. The expected log order
		// (achievements, leaderboard LB_1, achievements) comes from the Acivements tap and then
		// the two buttons inside Settings.
		Tap("Lboards");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.DoesNotContain("PlayGameServices: leaderboard LB_1", log);
		Tap("Acivements");
		Tap("Settings");
		Engine.Run(1);
		Tap("LeaderBoardBtn");
		Tap("AchievementsBtn");
		Assert.Equal(new[] { "PlayGameServices: achievements", "PlayGameServices: leaderboard LB_1", "PlayGameServices: achievements" },
			log.FindAll(s => s.StartsWith("PlayGameServices")));
	}

	[Fact]
	public void Mute_TogglesSavesSwapsSpriteAndMutesBothManagers()
	{
		AtMenu();
		SpriteRenderer sprite = GameObject.Find("mute").GetComponent<SpriteRenderer>();
		Assert.Equal("unMuteTex", sprite.sprite.name);
		// The saved value is the string "True" or "False". The sprite and both sound managers
		// follow each toggle.
		Tap("mute");
		Assert.Equal("True", PlayerPrefs.GetString("isMuted"));
		Assert.Equal("muteTex", sprite.sprite.name);
		Assert.True(SoundManager.Instance.IsMute && BGSoundManager.Instance.IsMute);
		Tap("mute");
		Assert.Equal("False", PlayerPrefs.GetString("isMuted"));
		Assert.Equal("unMuteTex", sprite.sprite.name);
		Assert.False(SoundManager.Instance.IsMute || BGSoundManager.Instance.IsMute);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Mute_SavedValueIsReadOnTheNextStart()
	{
		Fresh.Start();
		// The saved value is set before the menu loads, and it must be read at startup: the flag,
		// the sprite and every audio source, including MenuPage's, all begin muted.
		PlayerPrefs.SetString("isMuted", "True");
		Engine.Run(0.5f);
		Assert.True(mute.isMuted);
		Assert.Equal("muteTex", GameObject.Find("mute").GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(SoundManager.Instance.IsMute && BGSoundManager.Instance.IsMute);
		Assert.True(GameObject.Find("MenuPage").audio.mute);
	}

	[Fact]
	public void GameMode_AnimatesIn_QuickRunGoesToCharacters()
	{
		AtMenu();
		Engine.Load("selectYourGameMode");
		GameObject[] e = Object.FindObjectOfType<gameModeSelection>().allElements;
		// The third element starts with both its animator and sprite off. By 0.6 s, all three
		// elements are on, and the Android calls for entering this screen have been made.
		Assert.False(e[2].GetComponent<Animator>().enabled || e[2].GetComponent<SpriteRenderer>().enabled);
		Engine.Run(0.6f);
		for (int i = 0; i < 3; i++)
			Assert.True(e[i].GetComponent<Animator>().enabled && e[i].GetComponent<SpriteRenderer>().enabled);
		Assert.Contains("runActions(4)", AndroidJavaClass.Calls);
		Assert.Contains("GPLUS(false)", AndroidJavaClass.Calls);
		// Quick run goes to character selection with single player and missions both off, and
		// records "quickRun" in MultiSetup.myWorkIs.
		Tap("quickRun");
		Assert.Equal("characterSelection", Level);
		Assert.False(MenuPage.isSinglePlayer || missionsScript.missionsEnabled);
		Assert.Equal("quickRun", MultiSetup.myWorkIs);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameMode_EachChoiceSetsItsMode()
	{
		AtMenu();
		// Each tuple is: button, expected level, isSinglePlayer, missionsEnabled, myWorkIs.
		var cases = new[] { ("singlePlayer", "characterSelection", true, false, ""), ("runWithFriends", "characterSelection", false, false, "runWithFriends"),
			("missions", "LevelSelection", true, true, "") };
		foreach (var c in cases)
		{
			// Clearing the value here stops a value left by the previous case from satisfying this
			// case's check.
			MultiSetup.myWorkIs = "";
			Engine.Load("selectYourGameMode");
			Engine.Run(1);
			Tap(c.Item1);
			Assert.Equal(c.Item2, Level);
			Assert.Equal((c.Item3, c.Item4, c.Item5), (MenuPage.isSinglePlayer, missionsScript.missionsEnabled, MultiSetup.myWorkIs));
		}
	}

	[Fact]
	public void LevelSelection_MissionPopupClosesAndPlaysTheMission()
	{
		AtMenu();
		Tap("PlayButton");
		Engine.Run(1);
		// On a new run only mission 1 is unlocked, so the popup shows mission 1's text.
		Tap("missions");
		Assert.True(Active("missionPop"));
		Assert.Equal("Mission 1: collect 2 magnets", GameObject.Find("missionTxt").GetComponent<TextMesh>().text);
		Tap("closeMission");
		Engine.Run(0.2f);
		Assert.False(Active("missionPop") || missionsScript.missionPopShowing);
		Engine.Load("LevelSelection");
		// From the popup-free LevelSelection, the play button reaches Game_Single within 0.3 s.
		Tap("playMissionBtn");
		Engine.Run(0.3f);
		Assert.Equal("Game_Single", Level);
		Assert.False(PopupManager.mee.loadingAnim.activeSelf); // shown while loading, hidden as the run starts
	}

	[Fact]
	public void LevelSelection_ButtonsGoWhereTheySay_PopupOnlyForMissions()
	{
		AtMenu();
		// Home goes to "Menu", not to "MainMenu". The scene is reloaded for each case and must not
		// open the mission popup without the missions tap.
		foreach (var c in new[] { ("replay", "selectYourGameMode"), ("charSelection", "characterSelection"), ("home", "Menu") })
		{
			Engine.Load("LevelSelection");
			Engine.Frame();
			Assert.False(Active("missionPop"));
			Tap(c.Item1);
			Engine.Run(0.3f);
			Assert.Equal(c.Item2, Level);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Loading_LoadsTheNamedLevel()
	{
		AtMenu();
		// The static level name must be set before LoadingScene loads; one frame later, the named
		// level is current.
		Loading.levelName = "selectYourGameMode";
		Engine.Load("LoadingScene");
		Assert.Equal("LoadingScene", Level);
		Engine.Frame();
		Assert.Equal("selectYourGameMode", Level);
	}
}
