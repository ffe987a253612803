/*
 * Builds the menu, mode, mission and loading scenes. Each is a camera plus manager behaviours
 * whose fields are wired to named objects and tappable buttons. Button positions come from the
 * scene's slot counter, so the order of the Button calls fixes where each button sits on screen.
 */
using UnityEngine;

/// <summary>The menu, game-mode, level-selection (missions page) and loading scenes.</summary>
public static partial class Scenes
{
	static partial void Menu()
	{
		// MenuPage casts its rays from this camera.
		Camera cam = UICamera();
		GameObject go = Make("MenuPage"), panel = Make("MenuPageManager"), settings = Make("SettingsManager");
		go.AddComponent<AudioSource>();
		MenuPage m = go.AddComponent<MenuPage>();
		m.rayCastCamera = cam;
		m.Menu_BG = Clip("Menu_BG");
		m.BtnClickSound = Clip("BtnClickSound");
		m.MenuPageManager = panel;
		m.SettingsManager = settings;
		m.settingsPatch = Make("settingsPatch");
		// Array items are made left to right, so these take slots 0 to 2. The settings buttons get
		// 3 to 5, Settings 6 and mute 7, all on the first row, with mute at (7.75, 4.2).
		m.allElements = new[] { Button("PlayButton", panel.transform), Button("Lboards", panel.transform), Button("Acivements", panel.transform) };
		m.title1 = Make("title1", panel.transform);
		m.title2 = Make("title2", panel.transform);
		m.title3 = Make("title3", panel.transform);
		m.title4 = Make("title4", panel.transform);
		m.SettingsPageAllElements = new[] { Make("settingsBg", settings.transform), Make("settingsTitle", settings.transform),
			Button("LeaderBoardBtn", settings.transform), Button("AchievementsBtn", settings.transform), Button("CloseButton", settings.transform) };
		Button("Settings");
		mute mu = Button("mute").AddComponent<mute>();
		mu.muteTex = Sprite("muteTex");
		mu.unMuteTex = Sprite("unMuteTex");
	}

	static partial void GameMode()
	{
		UICamera();
		gameModeSelection g = Make("gameModeSelection").AddComponent<gameModeSelection>();
		Make("MultiSetup").AddComponent<MultiSetup>();
		// Thirteen elements, "element0" to "element12"; only the first three become panels.
		g.allElements = Many("element", 13);
		string[][] buttons = { new[] { "singlePlayer" }, new[] { "quickRun", "runWithFriends" }, new[] { "missions" } };
		for (int i = 0; i < 3; i++)
		{
			GameObject e = g.allElements[i];
			e.name = buttons[i][0] + "Panel";
			foreach (string b in buttons[i]) Button(b, e.transform);
			// Only the single-player panel shows at first, and all three animators start disabled.
			e.AddComponent<SpriteRenderer>().enabled = i == 0;
			e.AddComponent<Animator>().enabled = false;
		}
		g._SinglePlayerAnimatior = g.allElements[0].GetComponent<Animator>();
		g._MultiPlayerAnimator = g.allElements[1].GetComponent<Animator>();
		g._MissionAnimator = g.allElements[2].GetComponent<Animator>();
	}

	static partial void LevelSelection()
	{
		Camera cam = UICamera();
		Make("levelSelectionUI").AddComponent<levelSelectionUI>()._camera = cam;
		// These take slots 0 to 2; the mission popup's two buttons follow at 3 and 4 under
		// missionPop.
		foreach (string b in new[] { "replay", "charSelection", "home" }) Button(b);
		missionsScript ms = Make("missionsScript").AddComponent<missionsScript>();
		ms.missionPop = Make("missionPop");
		ms.missionTxt = Text("missionTxt", ms.missionPop.transform);
		Button("closeMission", ms.missionPop.transform);
		Button("playMissionBtn", ms.missionPop.transform);
	}

	static partial void LoadingScene()
	{
		// No camera: this scene holds only the Loading behaviour.
		Make("Loading").AddComponent<Loading>();
	}
}
