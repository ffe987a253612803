/*
 * Builds the run scene and the characters it loads by name. Prefabs registers four runner roots;
 * each carries the three controller kinds, disabled, sharing one model, animator and lanes at x
 * -10, 0 and 10. Game then builds the track, the follow camera with the fail page, and the HUD
 * above the run. RunGroup makes two track groups, each filled by RunTheme and RunEnv, and RunBox
 * gives the collider pieces their size and trigger flag. Tags follow BasePlayerForMulti.touch:
 * "Obstacle" ends a run unless flying, "SlideObstacle" unless rolling.
 */
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The characters LoopTrackCs loads by name (the four of the character page), and the opponent's minimap marker.</summary>
	static partial void Prefabs()
	{
		// Scenes.Start registers these through Engine.Build before the first scene loads, so
		// Player1 to Player4 already exist when a run asks for them.
		for (int i = 1; i <= 4; i++) Resources.Register("Player" + i, RunChar("Player" + i));
		Resources.Register("Point", Make("Point", null, typeof(GUITexture)));
	}

	/// <summary>A runner: the root moves on, the model "MainPlayer" (the collider) eases between the lanes.</summary>
	static GameObject RunChar(string name)
	{
		GameObject g = Make(name);
		// Mass 100 is what the hop and jump forces in BasePlayerForMulti push against.
		g.AddComponent<Rigidbody>().mass = 100;
		// Only the model carries the collider and the tag "Player"; the root holds the body.
		GameObject model = RunBox("MainPlayer", g.transform, 0, 1, 0, 2, 2, 2, false);
		model.tag = "Player";
		Animator an = model.AddComponent<Animator>();
		GameObject arrow = Make("arrow", model.transform, 0, 3, 0), rocket = Make("boosterRocket", model.transform);
		Make("AJ", g.transform);
		// All three kinds start disabled. Each needs the model, animator and lanes set before its
		// Start; AIPlayerController, for one, reads them in setLanes.
		foreach (BasePlayerForMulti p in new BasePlayerForMulti[] { g.AddComponent<PlyerMStright>(), g.AddComponent<Opponent>(), g.AddComponent<AIPlayerController>() })
		{
			p.enabled = false;
			p.myplayer = model;
			p.anim = an;
			p.boosterRocket = rocket;
			// Lane x values: index 0 is left at -10, 1 is centre at 0, and 2 is right at 10. These
			// match the lane touch derives from a start point's x.
			p.myPlayerPos = new float[] { -10, 0, 10 };
		}
		g.GetComponent<PlyerMStright>().playerArrow = arrow;
		Opponent o = g.GetComponent<Opponent>();
		o.opponentArrow = arrow;
		o.myPlayerPos = new float[] { -10, 0, 10 };
		return g;
	}

	/// <summary>The run (single and multiplayer): two track groups of 17 themes and 4 environments, the
	/// follow camera with the game-over page in front of it, and the HUD seen by its own camera.</summary>
	static partial void Game()
	{
		// Created only when none survives from an earlier load, such as the splash's, so starting
		// straight at the run still gets them.
		if (!gameConfigs.mee) Make("gameConfigs").AddComponent<gameConfigs>();
		if (!MironoMultiManager.mee) Make("MironoMultiManager").AddComponent<MironoMultiManager>();
		Camera ui = UICamera("UICamera");
		// Untagged, so the follow camera below is the scene's only MainCamera; depth 1 draws the
		// HUD over it.
		ui.tag = "Untagged";
		ui.depth = 1;
		// Far above the run, so that its rays pass over it.
		Transform hud = Make("HUD", null, 0, 1000, -990).transform;
		// Ten units behind the HUD along z, as UICamera places a menu camera ten units behind its
		// scene's origin.
		ui.transform.position = new Vector3(0, 1000, -1000);

		LoopTrackCs lt = Make("LoopTrack").AddComponent<LoopTrackCs>();
		lt.track1 = new LoopTrackCs.Tracks();
		lt.track2 = new LoopTrackCs.Tracks();
		// Group 0 starts at z 0 and group 1 at z 246.82.
		lt.TrackGroup2 = new[] { RunGroup(lt.track1, 0), RunGroup(lt.track2, 1) };
		// Made inside group 0, so it moves with that group.
		lt.allStartThemes = Make("allStartThemes", lt.TrackGroup2[0].transform);
		Make("PlayerStartPos", null, 0, 0, 5);
		Make("PlayerPos2", null, 0, 0, 5);
		Make("Directional light", null, typeof(Light));
		// The border is 48 by 480 pixels and the player marker 32 by 32.
		Make("miniMapBorder", null, typeof(GUITexture)).guiTexture.pixelInset = new Rect(0, 0, 48, 480);
		Make("miniMapPlayer", null, typeof(GUITexture)).guiTexture.pixelInset = new Rect(0, 0, 32, 32);
		Transform abc = Make("alphabets").transform;
		lt.alphabets = new GameObject[26];
		for (int i = 0; i < 26; i++)
		{
			string c = ((char)('A' + i)).ToString();
			GameObject l = lt.alphabets[i] = RunBox(c, abc, 0, 1, 0, 3, 3, 3, true);
			l.tag = "Letter";
			l.AddComponent<SpriteRenderer>().sprite = Sprite("letter" + c);
		}
		// The 26 letters, tagged "Letter" with sprites "letterA" to "letterZ", are hidden together
		// with their parent.
		abc.gameObject.SetActive(false);
		lt.dummyLetter = Make("dummyLetter").AddComponent<SpriteRenderer>();
		for (int i = 0; i < 2; i++)
		{
			// Placed at x -10 and 10 (left and right lanes), z 1500 and 1800, at y 0.55 with
			// height 1. They are kinematic, so physics doesn't move them.
			GameObject o = RunBox("recycledObstacle" + i, null, i * 20 - 10, 0.55f, 1500 + 300 * i, 4, 1, 2, true);
			o.tag = "Obstacle";
			o.AddComponent<Rigidbody>().isKinematic = true;
			o.AddComponent<Obstacle>();
		}

		missionsScript ms = Make("missionsScript").AddComponent<missionsScript>();
		ms.missionPop = Make("missionPop", hud, 0, 2, 0);
		ms.missionTxt = Text("missionTxt", ms.missionPop.transform);
		ms.wordTxt = Text("wordTxt", hud, "");
		ms.popTime = 3;
		GameObject mag = RunPowerUp("magnet", "Magnet"), boo = RunPowerUp("booster", "Booster");
		// Magnet and booster are the same objects in both lists; only the full list has the key.
		ms.powerUps = new[] { mag, boo, RunPowerUp("key", "Key") };
		ms.powerUps_NoMissions = new[] { mag, boo };

		GameObject cam = Make("FollowCamera", null, 0, 3, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		SmoothFollowCs sf = cam.AddComponent<SmoothFollowCs>();
		sf.magnetIcon = Make("magnetIcon");
		sf._loadingSprite = Make("loadingSprite", hud);
		// Parented to group 0, so the end views move with the track.
		sf.EndCameraPos1 = Make("EndCameraPos1", lt.TrackGroup2[0].transform, 0, 20, -30);
		sf.EndCamPos = Make("EndCamPos", lt.TrackGroup2[0].transform, 0, 10, -15);

		Gui_PlayArea gui = Make("Gui_PlayArea").AddComponent<Gui_PlayArea>();
		gui.UICamera = ui;
		gui.GameBgSound = Clip("GameBgSound");
		// The first Button of the scene, so it takes slot 0 at (-8, 4.2) in HUD space; the pause
		// page's three buttons take slots 1 to 3.
		Button("pause", hud);
		gui.distanceTxt = Text("distanceTxt", hud, "0");
		gui.coinsTxt = Text("coinsTxt", hud, "0");

		GameObject pp = gui.pausePage = Make("pausePage", hud);
		pauseScreen ps = pp.AddComponent<pauseScreen>();
		ps.titleBase = Make("titleBase", pp.transform, typeof(Animator));
		ps._allElements = new[] { Make("pauseBg", pp.transform), ps.titleBase };
		foreach (string b in new[] { "reset", "home", "closebutton" }) Button(b, pp.transform);
		ps.LoadingImg = Make("LoadingImg", hud);
		ps.LoadingImg.SetActive(false);
		// The page starts hidden. Its loading image is under the HUD, not the page, so it is
		// hidden on its own.
		pp.SetActive(false);

		// Seen by the follow camera (Camera.main), scaled to the UI camera's layout at 1 unit away.
		GameObject lf = gui.levelFailPage = Make("levelFailPage", cam.transform, 0, 0, 1);
		lf.transform.localScale = Vector3.one * 0.1155f;
		levelFail f = lf.AddComponent<levelFail>();
		f.bg1 = Make("bg1", lf.transform);
		f.highTxt = Text("highTxt", lf.transform);
		f.Distance = Text("Distance", lf.transform);
		f.Coins = Text("Coins", lf.transform);
		f.bgSound = Clip("levelFailSound");
		f.popsSound = Clip("popsSound");
		// Nine buttons in slots 4 to 12, placed in the page's scaled space. Replay is at (1, 4.2),
		// and achievs, at slot 8, opens the second row at (-8, 3).
		f.allElements = Array.ConvertAll("replay CharSelection home mg achievs LB fb missions Mode".Split(' '), n => Button(n, lf.transform));
		Make("ParseScores").AddComponent<parseScoreLoaderScript>().scoreTxt = Text("scoreTxt", lf.transform);
		lf.SetActive(false);
	}

	/// <summary>A track group: ground the length of one leapfrog step, a start point, 17 themes, 4 environments.</summary>
	static GameObject RunGroup(LoopTrackCs.Tracks t, int n)
	{
		// The main ground runs from z -0.59 to 247.41 relative to the group. That is 1.18 longer
		// than the 246.82 step, so groups set end to end overlap slightly.
		Transform g = Make("TrackGroup" + n, null, 0, 0, 246.82f * n).transform;
		// The right lane has a hole from 20 to 110.
		RunBox("ground", g, -5, -1, 123.41f, 20, 2, 248, false).tag = "Ground";
		RunBox("ground", g, 10, -1, 10, 10, 2, 21.2f, false).tag = "Ground";
		RunBox("ground", g, 10, -1, 179.2f, 10, 2, 138.4f, false).tag = "Ground";
		// A trigger across all three lanes at x 0, so a runner sent back to it returns in the
		// centre lane.
		RunBox("startPoint", g, 0, 2, 10, 30, 6, 2, true).tag = "startPoint";
		t.themes = new GameObject[17];
		t.boosterPlaces = new Transform[17];
		t.Environments = new GameObject[4];
		// boosterPlaces[i] is filled with theme i's power-up spot as that theme is built.
		for (int i = 0; i < 17; i++) t.themes[i] = RunTheme(g, i, out t.boosterPlaces[i]);
		for (int i = 0; i < 4; i++) t.Environments[i] = RunEnv(g, i);
		return g.gameObject;
	}

	/// <summary>A theme (parked): a door, rock or bridge across the lanes, coins and a power-up place in the
	/// centre lane, a low obstacle and a box on the left, a slide bar and a moving obstacle on the right.</summary>
	static GameObject RunTheme(Transform group, int i, out Transform place)
	{
		// Theme i is parked at x 1000 (i + 1), far from the lanes: 1000 for theme 0, 17000 for
		// theme 16.
		Transform t = Make("theme" + i, group, 1000 * (i + 1), 0, 0).transform;
		t.gameObject.AddComponent<ThemeDynamicObstacesHandler>();
		GameObject d = RunBox(new[] { "door", "rock", "bridge" }[i % 3], t, 0, 2, 30, 30, 6, 2, true);
		DynamicObstacleScript ds = d.AddComponent<DynamicObstacleScript>();
		// The same i % 3 picks both the name and the enum value, so theme 4 is a "rock" with value
		// 1.
		ds.mObstacleType = (eOBSTACLETYPE)(i % 3);
		ds.jointObjects = new[] { Make("joint0", d.transform, -5, 0, 0), Make("joint1", d.transform, 5, 0, 0) };
		Transform coins = Make("coins", t, typeof(coinsVisibleCheck)).transform;
		coins.localPosition = new Vector3(0, 1, 0);
		for (int k = 0; k < 3; k++)
		{
			// Coins lie in the centre lane at local z 40, 50 and 60, raised 1 by their parent.
			GameObject c = RunBox("coin" + k, coins, 0, 0, 40 + 10 * k, 1.5f, 1.5f, 1.5f, true);
			c.tag = "Coin";
			c.AddComponent<cointRotation>();
		}
		GameObject m = RunBox("movingObstacle", t, 0, 2, 80, 30, 6, 2, true);
		MovingObstacle mo = m.AddComponent<MovingObstacle>();
		mo._ObstacleObject = RunBox("movingBody", m.transform, 10, -1, 180, 2, 2, 2, true);
		mo._ObstacleObject.tag = "Obstacle";
		mo._ObstacleObject.AddComponent<MovingObstacleHitScript>();
		// The body travels in the right lane (x 10) between the two waypoints at local z 120 and
		// 80, with speed 30, looping.
		mo.waypoints = new[] { Make("wp0", m.transform, 10, -1, 120).transform, Make("wp1", m.transform, 10, -1, 80).transform };
		mo.speed = 30;
		mo.loop = true;
		// A tall bar in the right lane; touch ends the run unless the animator's Roll flag is on.
		RunBox("SlideObstacle", t, 10, 2, 160, 4, 4, 2, true).tag = "SlideObstacle";
		// A low trigger in the left lane; touch ends the run unless the runner is flying.
		RunBox("Obstacle", t, -10, 0.55f, 120, 4, 1, 2, true).tag = "Obstacle";
		// Solid, not a trigger: AIPlayerController falls when it collides with an object of this
		// name.
		RunBox("Box005", t, -10, 1.5f, 200, 4, 3, 2, false);
		place = Make("boosterPlace", t, 0, 1, 150).transform;
		return t.gameObject;
	}

	static GameObject RunEnv(Transform group, int i)
	{
		Transform e = Make("environment" + i, group).transform;
		EnvironmentHandler h = e.gameObject.AddComponent<EnvironmentHandler>();
		// A solid row beside the track at x 25, past the right lane, almost the group's length.
		h._collidersList = new[] { RunBox("houses", e, 25, 5, 123, 10, 10, 240, false) };
		h._FlagObj = Make("flag", e);
		h._LaternObj = Make("lantern", e);
		h._FireObj = Make("fire", e);
		h.DayThemeObstacles = new[] { Make("day", e) };
		h.NightThemeObstacles = new[] { Make("night", e) };
		return e.gameObject;
	}

	static GameObject RunPowerUp(string name, string tag)
	{
		// Parked 1000 units below the track.
		GameObject g = RunBox(name, null, 0, -1000, 0, 3, 3, 3, true);
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// The box collider is w by h by d, centred on the object. Triggers report through
	/// OnTriggerEnter, solids through collisions.
	/// </summary>
	static GameObject RunBox(string name, Transform parent, float x, float y, float z, float w, float h, float d, bool trigger)
	{
		GameObject g = Make(name, parent, x, y, z);
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, d);
		b.isTrigger = trigger;
		return g;
	}
}
