/*
 * Plays whole runs of the single-player and two-player game and checks track recycling, the
 * camera, lanes, obstacles, power-ups, pause, game over, missions and race messages. Play reaches
 * the menu, sets the mission switch and the unlocked mission, then loads Game_Single and waits
 * past the entry camera. To advances frame by frame until the player reaches a given z, and
 * HitObstacle builds on it. Race instead opens a two-player room through GPGMultiplayer and feeds
 * the opponent's messages in as recv lines. Player actions go through Do.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class RunTests
{
	static PlyerMStright P { get { return PlyerMStright.playerStraight; } }
	static float Z { get { return P.transform.position.z; } }
	static LoopTrackCs Track { get { return LoopTrackCs.looptrackCs; } }
	static string Txt(string name) { return Engine.Find(name).GetComponent<TextMesh>().text; }
	static bool Active(string name) { return Engine.Find(name).activeInHierarchy; }
	/// <summary>
	/// A reply starting with "no " or containing "can't" means the action found no target, and it
	/// fails the test.
	/// </summary>
	static void Do(string line) { string r = Player.Do(line); Assert.False(r.StartsWith("no ") || r.Contains("can't"), r); }
	/// <summary>
	/// The theme in use is the one at local x 0. Single throws unless exactly one theme is there,
	/// so this helper also checks that.
	/// </summary>
	static GameObject Theme(LoopTrackCs.Tracks t) { return t.themes.Single(th => th.transform.localPosition.x == 0); }
	/// <summary>
	/// Sent messages are bytes; decoding them as UTF-8 lets tests compare them as text.
	/// </summary>
	static string[] Sent() { return GPGMultiplayer.sentMessages.Select(m => Encoding.UTF8.GetString(m)).ToArray(); }

	/// <summary>A new run: splash, menu, then the level (missions on if asked), the entry camera done.</summary>
	static void Play(bool missions = false, int mission = 1)
	{
		Fresh.Start();
		Engine.Run(0.5f);
		// The switch and the unlocked mission are set before the level loads, so the level reads
		// them when it starts.
		missionsScript.missionsEnabled = missions;
		PlayerPrefs.SetInt(GameEnums.missionsUnlocked, mission);
		Engine.Load("Game_Single");
		Engine.Run(2.2f);
	}

	/// <summary>Runs on until the player reaches z or stops (at most 100 s).</summary>
	static void To(float z) { for (int i = 0; i < 5000 && Z < z && !P.StopRun; i++) Engine.Frame(); }

	/// <summary>Collects the first coins, then runs into the low obstacle of the left lane.</summary>
	static void HitObstacle() { To(62); Do("swipe left"); Engine.Run(2.5f); }

	[Fact]
	public void Track_PlayerFromPrefab_GroupsLeapfrog_ThemesParked_PowerUpPlaced()
	{
		Play();
		Assert.Equal("Player", P.name);
		// In single player, the prefab's Opponent component is disabled.
		Assert.False(P.GetComponent<Opponent>().enabled);
		foreach (LoopTrackCs.Tracks t in new[] { Track.track1, Track.track2 })
		{
			GameObject chosen = Theme(t);
			for (int i = 0; i < 17; i++)
				if (t.themes[i] != chosen) Assert.Equal(1000 * (i + 1), t.themes[i].transform.localPosition.x);
		}
		To(300);
		foreach (LoopTrackCs.Tracks t in new[] { Track.track1, Track.track2 })
			for (int i = 1; i < 4; i++) Assert.Equal(-1000 * (i + 1), t.Environments[i].transform.localPosition.x);
		// The first piece of group 2 is twice as far as the second (2 × 246.82 = 493.64). By z
		// 600, piece 1 has moved to 740.46 = 493.64 + 246.82, one piece length past the other.
		Assert.Equal(493.64f, Track.TrackGroup2[0].transform.position.z, 1);
		Assert.Equal(246.82f, Track.TrackGroup2[1].transform.position.z, 1);
		Assert.Equal(60.25f, P.PlayerVelocity);
		Assert.False(Track.allStartThemes.activeSelf);
		Vector3 place = Track.track2.boosterPlaces[LoopTrackCs.randomTheme].position;
		// A power-up is placed exactly at track 2's booster place for the chosen theme.
		Assert.Contains(missionsScript.mee.powerUps_NoMissions, p => p.transform.position == place);
		// The minimap dot's y equals the distance travelled divided by 2000, within ±1 distance
		// unit.
		Assert.InRange(Engine.Find("miniMapPlayer").transform.position.y * 2000 - SmoothFollowCs.distanceTraveled, -1, 1);
		To(600);
		Assert.Equal(740.46f, Track.TrackGroup2[1].transform.position.z, 1);
		Assert.True(P.transform.position.y > -1 && !P.StopRun);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Camera_FollowsShowsDistance_StalledRunnerFalls_BestSaved()
	{
		Play();
		// A best distance of 10 is saved first, so the run's 40 must replace it.
		PlayerPrefs.SetInt(GameEnums.Distance, 10);
		To(200);
		Assert.InRange(Engine.Find("FollowCamera").transform.position.z, Z - 30, Z - 14);
		Assert.Equal("40", Txt("distanceTxt"));
		// Making the body kinematic stalls the runner. StopRun follows within 0.1 s and the fail
		// page within another 1.5 s.
		P.rigidbody.isKinematic = true;
		Engine.Run(0.1f);
		Assert.True(P.StopRun);
		Engine.Run(1.5f);
		Assert.True(Active("levelFailPage"));
		Assert.Equal(40, PlayerPrefs.GetInt(GameEnums.Distance));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Player_LanesJumpRollCoins_AndAHitEndsTheRun()
	{
		Play();
		// The player starts in lane 1, the middle one. A swipe left moves it to lane 0 and the
		// right arrow moves it back.
		Do("swipe left");
		Assert.Equal(0, P.currentIndex);
		Do("key RightArrow");
		Assert.Equal(1, P.currentIndex);
		To(62);
		Assert.Equal(3, Gui_PlayArea.gui.Coins);
		// A collected coin is deactivated in the theme in use.
		Assert.False(Theme(Track.track1).transform.Find("coins/coin2").gameObject.activeSelf);
		Do("swipe down");
		Assert.True(P.anim.GetBool("Roll"));
		Engine.Run(0.9f);
		Do("swipe up");
		Assert.True(P.anim.GetBool("Jump") && P.myplayer.transform.position.y > 1.1f);
		Engine.Run(1.5f);
		Assert.Equal("3", Txt("coinsTxt"));
		Assert.False(P.StopRun || Active("levelFailPage"));
		// The left lane holds a low obstacle, which ends the run within 4 s.
		Do("key LeftArrow");
		Engine.Run(4);
		Assert.True(P.StopRun && P.anim.GetBool("Dead"));
		Assert.True(Active("levelFailPage"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Player_FallsIntoTheHole()
	{
		Play();
		// A swipe right from the start drops the player into a hole: the run stops with y below
		// -6, and the fail page follows after one more second.
		Do("swipe right");
		Engine.Run(1.5f);
		Assert.True(P.StopRun);
		Assert.True(P.transform.position.y < -6);
		Engine.Run(1);
		Assert.True(Active("levelFailPage"));
	}

	[Fact]
	public void Player_BoosterFliesFaster_ThenEnds()
	{
		// Mission 2, with missions on, places a booster. At z 398 it has been taken: the player
		// flies above y 9 at 1.5 × 60.25 = 90.375, and the body's z speed exceeds 90.
		Play(true, 2);
		To(398);
		Assert.True(PlyerMStright.boosterEnabled && P.boosterRocket.activeSelf);
		Assert.True(P.transform.position.y > 9);
		Assert.Equal(60.25f * 1.5f, P.PlayerVelocity);
		Assert.True(P.rigidbody.velocity.z > 90);
		// After 10.2 s the booster has worn off, speed is back to 60.25, and gravity brings the
		// player down.
		Engine.Run(10.2f);
		Assert.False(PlyerMStright.boosterEnabled || P.boosterRocket.activeSelf);
		Assert.Equal(60.25f, P.PlayerVelocity);
		Engine.Run(0.5f);
		Assert.True(P.rigidbody.useGravity && P.transform.position.y < 9);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Obstacles_DynamicAndMoving_EnvironmentAndThemeHandlers()
	{
		Play();
		GameObject th = Theme(Track.track1);
		DynamicObstacleScript d = th.GetComponentInChildren<DynamicObstacleScript>();
		Transform j0 = d.jointObjects[0].transform, j1 = d.jointObjects[1].transform, body = th.transform.Find("movingObstacle/movingBody");
		// The obstacle type varies from run to run, so each type's check applies only when that
		// type is present.
		if (d.mObstacleType == eOBSTACLETYPE.Door) Assert.Equal(90, j0.localEulerAngles.y, 1);
		if (d.mObstacleType == eOBSTACLETYPE.Birdge_DoorShut) Assert.Equal(0.24f, j0.localPosition.y, 3);
		float rock = j0.localEulerAngles.z;
		To(110);
		Assert.InRange(body.position.z, 230, 259);
		// By z 110 the door has opened to 0 and 180 degrees, the rock has turned, and the bridge
		// joint has dropped to 0.165.
		if (d.mObstacleType == eOBSTACLETYPE.Door) Assert.Equal(new[] { 0f, 180f }, new[] { j0.localEulerAngles.y, j1.localEulerAngles.y }.Select(a => Mathf.Round(a)));
		if (d.mObstacleType == eOBSTACLETYPE.Rotating_Rock) Assert.NotEqual(rock, j0.localEulerAngles.z);
		if (d.mObstacleType == eOBSTACLETYPE.Birdge_DoorShut) Assert.Equal(0.165f, j1.localPosition.y, 3);

		Do("swipe right");
		To(140);
		Do("swipe down");
		To(170);
		Assert.False(P.StopRun);
		Engine.Run(1);
		Assert.True(P.StopRun);
		float z = body.position.z;
		Engine.Run(1);
		// Once the run has stopped, the moving obstacle stays where it was.
		Assert.Equal(z, body.position.z);
		// The next group's moving obstacle, past its first waypoint, is reset and entered again.
		ThemeDynamicObstacesHandler next = Theme(Track.track2).GetComponent<ThemeDynamicObstacesHandler>();
		MovingObstacle mo = next.transform.Find("movingObstacle").GetComponent<MovingObstacle>();
		Collider runner = P.myplayer.GetComponent<Collider>();
		// Engine.Send delivers the trigger call with the player's collider, which starts the
		// obstacle without the player reaching it.
		Engine.Send(mo, "OnTriggerEnter", runner);
		Engine.Run(2.5f);
		// After the reset, the same trigger starts the obstacle again, and it heads toward the
		// moved waypoint.
		next.ResetDynamicObstacles();
		mo.waypoints[1].localPosition += Vector3.right * 20;
		Engine.Send(mo, "OnTriggerEnter", runner);
		Engine.Run(0.5f);
		Assert.Equal(10, mo._ObstacleObject.transform.localPosition.x, 1);

		bool night = PlayerPrefs.GetInt("IS_GAME_NIGHT_THEME") == 1;
		Transform env = Track.track1.Environments.Single(e => e.transform.localPosition.x == 0).transform;
		// The day or night children and the lantern follow the saved night flag.
		Assert.Equal(new[] { !night, night }, new[] { env.Find("day").gameObject.activeSelf, env.Find("night").gameObject.activeSelf });
		Assert.Equal(night, env.Find("lantern").gameObject.activeSelf);
		foreach (GameObject t in Track.track1.themes.Concat(Track.track2.themes))
			Assert.All(t.GetComponentsInChildren<Collider>(true), c => Assert.Equal(t.transform.localPosition.x == 0, c.enabled));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Obstacles_RecycleAheadOfThePlayer()
	{
		Play();
		Transform o = Engine.Find("recycledObstacle0").transform;
		To(1605);
		// By z 1605 the obstacle has been moved on to between z 2000 and 2540, into one of the
		// three lanes at x -10, 0 or 10.
		Assert.InRange(o.position.z, 2000, 2540);
		Assert.Contains(o.position.x, new[] { -10f, 0, 10 });
	}

	[Fact]
	public void Pause_StopsTimeMutes_CloseResumes_ResetReloads_HomeLeaves()
	{
		Play();
		Do("tap pause");
		Assert.True(Gui_PlayArea.gamePause && Active("pausePage"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(SoundManager.Instance.IsMute);
		Assert.False(BGSoundManager.Instance.audio.isPlaying);
		float z = Z;
		// While paused, a swipe changes neither z nor the lane.
		Do("swipe left");
		Engine.Run(1);
		Assert.Equal(z, Z);
		Assert.Equal(1, P.currentIndex);
		Do("tap closebutton");
		Assert.False(Gui_PlayArea.gamePause || Active("pausePage") || SoundManager.Instance.IsMute);
		Assert.Equal(1, Time.timeScale);
		AudioSource music = BGSoundManager.Instance.audio;
		Assert.True(music.isPlaying && music.clip.name == "GameBgSound");
		Assert.True(Z > z);
		LoopTrackCs before = Track;
		Do("tap pause");
		// Reset reloads the scene: a new LoopTrackCs exists, the player stands at z 5 and time
		// runs at normal speed.
		Do("tap reset");
		Assert.Equal("Game_Single", Application.loadedLevelName);
		Assert.True(Track != before && Z == 5 && Time.timeScale == 1);
		Engine.Run(2.2f);
		Do("tap pause");
		Do("tap home");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Do("tap mute");
		Engine.Load("Game_Single");
		Engine.Run(2.2f);
		// A mute set in the menu carries into the level, and two pause-and-close cycles do not
		// lift it.
		for (int i = 0; i < 2; i++) { Do("tap pause"); Do("tap closebutton"); }
		Assert.True(mute.isMuted && SoundManager.Instance.IsMute);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameOver_KeepsBest_AddsCoinsOnce_Reports()
	{
		Play();
		PlayerPrefs.SetInt(GameEnums.Distance, 1500);
		HitObstacle();
		Engine.Run(3);
		// With the first-run 100 coins plus the 3 collected, the total is 103. The stored best
		// stays 1500 because this run is shorter, and the leaderboard receives that best.
		Assert.Equal(103, PlayerPrefs.GetInt(GameEnums.Coins));
		Assert.Equal(1500, PlayerPrefs.GetInt(GameEnums.Distance));
		Assert.Equal(new[] { "1500", SmoothFollowCs.distanceTraveled.ToString(), "103" }, new[] { Txt("highTxt"), Txt("Distance"), Txt("Coins") });
		Assert.Equal(1500, PlayGameServices.submittedScores[GSConfig.LB_1]);
		Assert.Equal(new[] { GSConfig.ACH_1, GSConfig.ACH_2 }, PlayGameServices.unlockedAchievements);
		Assert.Equal("1. 1500\n", Txt("scoreTxt"));
		Assert.Equal("levelFailSound", BGSoundManager.Instance.audio.clip.name);
		Do("tap achievs");
		Assert.True(PlayGameServices.isSignedIn());
		Do("tap mg");
		Assert.Contains("moreGames()", AndroidJavaClass.Calls);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameOver_ButtonsGoWhereTheySay()
	{
		string[,] routes = { { "replay", "Game_Single" }, { "CharSelection", "characterSelection" }, { "home", "Menu" },
			{ "missions", "LevelSelection" }, { "Mode", "selectYourGameMode" } };
		// For every button, Loading.levelName holds the target. After 0.5 s the current level may
		// still be LoadingScene or may already be the target. Only the missions button, index 3,
		// turns missions on.
		for (int i = 0; i < routes.GetLength(0); i++)
		{
			Play();
			HitObstacle();
			Engine.Run(3);
			Do("tap " + routes[i, 0]);
			Engine.Run(0.5f);
			Assert.Equal(routes[i, 1], Loading.levelName);
			Assert.Contains(Application.loadedLevelName, new[] { "LoadingScene", routes[i, 1] });
			Assert.Equal(i == 3, missionsScript.missionsEnabled);
			// Only replay is followed further: the new run must be alive, not dead.
			if (i > 0) continue;
			Engine.Run(0.5f);
			Assert.False(P.StopRun || P.anim.GetBool("Dead"));
		}
	}

	[Fact]
	public void Missions_MagnetsCountAndPull_NextMissionSaved()
	{
		Play(true);
		Assert.Equal("Mission 1: collect 2 magnets", Txt("missionTxt"));
		Engine.Run(1);
		Assert.False(Active("missionPop"));
		To(400);
		Assert.True(PlyerMStright.magnetEnabled);
		Assert.Equal(3, Track.starsToGive);
		Transform icon = SmoothFollowCs.mee.magnetIcon.transform;
		// The magnet icon hovers 6 units above the runner.
		Assert.InRange((icon.position - P.myplayer.transform.position - Vector3.up * 6).magnitude, 0, 0.01f);
		// The coins of the group ahead are pulled in before the player reaches them (unless taken on its first pass).
		int coins = Gui_PlayArea.gui.Coins;
		bool fresh = Theme(Track.track1).transform.Find("coins/coin0").gameObject.activeSelf;
		To(Track.TrackGroup2[0].transform.position.z + 35);
		// Three coins are added by the magnet before the player reaches the group, but only if
		// coin0 was still active, that is, not taken on the earlier pass.
		Assert.Equal(coins + (fresh ? 3 : 0), Gui_PlayArea.gui.Coins);
		To(900);
		// Finishing mission 1 unlocks 2 and shows its popup.
		Assert.Equal(2, PlayerPrefs.GetInt(GameEnums.missionsUnlocked));
		Assert.True(Active("missionPop"));
		Assert.Equal("Mission 2: collect 2 boosters", Txt("missionTxt"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Missions_WordSpeltLetterByLetter()
	{
		Play(true, 3);
		Assert.Equal("Mission 3: spell RUN", Txt("missionTxt"));
		To(400);
		Engine.Run(1);
		Assert.Equal("R", Txt("wordTxt"));
		// Letters arrive every 493 units of z: at 400, 893, 1386 and then 1879. The third letter
		// completes RUN and moves on to mission 4.
		To(893);
		Engine.Run(1);
		Assert.Equal("RU", Txt("wordTxt"));
		To(1386);
		Engine.Run(1);
		Assert.Equal(4, PlayerPrefs.GetInt(GameEnums.missionsUnlocked));
		Assert.Equal("Mission 4: collect 2 keys", Txt("missionTxt"));
		missionsScript ms = missionsScript.mee;
		// These eight calls carry the missions from 4 up to 7.
		foreach (int kind in new[] { 2, 2, 0, 0, 0, 1, 1, 1 }) ms.powerUpTaken(ms.powerUps[kind]);
		Assert.Equal("Mission 7: spell JUMP", Txt("missionTxt"));
		To(1879);
		Engine.Run(1);
		Assert.Equal("J", Txt("wordTxt"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Missions_OnlyTheAskedKindCounts_LastMissionStays()
	{
		Play(true, 2);
		missionsScript ms = missionsScript.mee;
		// In mission 2, the kind 0 power-up and a single kind 1 leave the mission unchanged. The
		// second kind 1 completes it.
		ms.powerUpTaken(ms.powerUps[0]);
		ms.powerUpTaken(ms.powerUps[1]);
		Assert.Equal(2, missionsScript.missionNumber);
		ms.powerUpTaken(ms.powerUps[1]);
		Assert.Equal(3, missionsScript.missionNumber);
		// At mission 40, nextMission keeps 40 as the saved unlocked value.
		missionsScript.missionNumber = 40;
		ms.nextMission();
		Assert.Equal(40, PlayerPrefs.GetInt(GameEnums.missionsUnlocked));
	}

	/// <summary>A room with p1 opens; p1 hands its character and theme sequence, then moves.</summary>
	static Opponent Race()
	{
		Fresh.Start();
		Engine.Run(0.5f);
		// The mode and the character are set before the match starts, and each recv line is
		// delivered as a message from p1.
		MenuPage.isSinglePlayer = false;
		characterSelTween.charSelected = "Player1";
		GPGMultiplayer.startQuickMatch(1, 1, 0, 1);
		Do("recv p1 theme_3");
		Do("recv p1 oppchar_Player1");
		return (Opponent)MironoMultiManager.mee.allPlayersDict["p1"];
	}

	[Fact]
	public void Multiplayer_PlayersPlaced_MovesExchanged_ThemesShared_RaceEnds()
	{
		Opponent opp = Race();
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Contains("oppchar_Player1", Sent());
		Assert.Same(P, MironoMultiManager.mee.allPlayersDict["p0"]);
		Assert.True(opp.enabled && opp.mytt);
		// The local player starts at x -7, z 5 and the opponent at x 0, z 0.
		Assert.Equal(new[] { -7f, 5, 0, 0 }, new[] { P.transform.position.x, Z, opp.transform.position.x, opp.transform.position.z });
		Engine.Run(2.2f);
		Assert.Equal(MironoMultiManager.GameState.Playing, MironoMultiManager.MyGameState);
		Assert.False(opp.StopRun);
		// A received move_L moves the opponent to lane 0. A local swipe sends move_R.
		Do("recv p1 move_L");
		Assert.Equal(0, opp.currentIndex);
		Do("swipe right");
		Assert.Equal(1, P.currentIndex);
		Assert.Contains("move_R", Sent());
		To(50);
		// The theme_3 message sets randomTheme to 3, which track 2 then uses.
		Assert.Equal(3, LoopTrackCs.randomTheme);
		Assert.Same(Track.track2.themes[3], Theme(Track.track2));
		// Lowering the destination to 40 lets the race finish by z 205. Both runners stop and
		// "finish" is sent; 2.5 s later, the ranking page is up and the camera is at EndCamPos.
		LoopTrackCs.destination = 40;
		To(205);
		Assert.Equal(MironoMultiManager.GameState.Finished, MironoMultiManager.MyGameState);
		Assert.True(P.StopRun && opp.StopRun);
		Assert.Contains("finish", Sent());
		Engine.Run(2.5f);
		Assert.Equal(MironoMultiManager.GameState.InRankingPage, MironoMultiManager.MyGameState);
		Assert.InRange((Engine.Find("FollowCamera").transform.position - Engine.Find("EndCamPos").transform.position).magnitude, 0, 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Multiplayer_HitRespawnsAtTheStartPoint_FinishFromOpponent()
	{
		Race();
		Engine.Run(2.2f);
		// After 4 s in total, the player has been hit but respawned: z is below 30, the lane is 1
		// and there is no fail page.
		Engine.Run(1.8f);
		Assert.False(P.StopRun);
		Assert.True(Z < 30);
		Assert.Equal(1, P.currentIndex);
		Assert.False(Active("levelFailPage"));
		// A finish message from the opponent also ends the race for the local player.
		Do("recv p1 finish");
		Assert.Equal(MironoMultiManager.GameState.Finished, MironoMultiManager.MyGameState);
		Assert.True(P.StopRun);
	}

	[Fact]
	public void Rules_JumpClearsTheLowObstacle_BoxEndsTheRun_SlideNeedsARoll()
	{
		Play();
		To(62);
		// A jump at z 95 in the left lane clears the low obstacle. The box further on then ends
		// the run between z 195 and 200.
		Do("swipe left");
		To(95);
		Do("swipe up");
		To(150);
		Assert.False(P.StopRun);
		To(210);
		Assert.True(P.StopRun);
		Assert.InRange(Z, 195, 200);
		Play();
		To(112);
		// Moving right at z 112 without rolling, the player is stopped between z 155 and 160.
		Do("swipe right");
		To(170);
		Assert.True(P.StopRun);
		Assert.InRange(Z, 155, 160);
		Assert.Empty(Engine.Errors);
	}
}
