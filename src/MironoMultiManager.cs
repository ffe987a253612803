using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Kept across loads. Over the room it swaps the players' characters ("oppchar_NAME"), loads the
/// race once every player has one, hands each received move ("move_R", "move_L", "move_J",
/// "move_D") to that player's runner, shares the theme sequence ("theme_N", from the room's first
/// player) and ends the race ("finish") when the local player reaches LoopTrackCs.destination.
/// </summary>
public class MironoMultiManager : MonoBehaviour
{
	public enum GameState { EntryCameraAnimationSetup, Playing, Finished, InRankingPage }

	public static MironoMultiManager mee;
	public static GameState MyGameState;
	public static bool fromInvitation;
	public static int requiredPlayerstoStart = 2;
	/// <summary>Which of LoopTrackCs's theme sequences the race follows, "1" to "5".</summary>
	public static string currentThemename = "1";

	public Dictionary<string, string> allPlayersCharNamesDict = new Dictionary<string, string>();
	public Dictionary<string, BasePlayerForMulti> allPlayersDict = new Dictionary<string, BasePlayerForMulti>();

	bool gameLoading;
	bool wasPlaying;

	void Awake()
	{
		if (mee && mee != this)
		{
			Destroy(gameObject);
			return;
		}
		mee = this;
		DontDestroyOnLoad(gameObject);
		GPGMultiplayerManager.onRoomConnectedEvent += roomConnected;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent += messageReceived;
		GPGMultiplayerManager.onInvitationReceivedEvent += invitationReceived;
	}

	void Update()
	{
		// The runners wait until the race starts.
		bool playing = MyGameState == GameState.Playing;
		if (playing && !wasPlaying)
			foreach (BasePlayerForMulti p in allPlayersDict.Values)
				if (p) p.StopRun = false;
		wasPlaying = playing;

		if (playing && !MenuPage.isSinglePlayer && PlyerMStright.playerStraight && SmoothFollowCs.mee
			&& SmoothFollowCs.mee.startPoint + PlyerMStright.playerStraight.transform.position.z / 5 >= LoopTrackCs.destination)
		{
			tellToAll("finish");
			finishRace();
		}
	}

	/// <summary>Each page calls this as it starts: outside a room the last race's players go.</summary>
	public void allPagesStart()
	{
		if (GPGMultiplayer.getCurrentPlayerParticipantId() != null) return;
		allPlayersCharNamesDict.Clear();
		allPlayersDict.Clear();
		gameLoading = false;
	}

	public void gotoGameMode()
	{
		if (GPGMultiplayer.getCurrentPlayerParticipantId() != null) GPGMultiplayer.leaveRoom();
		Application.LoadLevel("selectYourGameMode");
	}

	/// <summary>Sends the text to everyone in the room; outside a room there is no one to tell.</summary>
	public void tellToAll(string msg)
	{
		if (GPGMultiplayer.getCurrentPlayerParticipantId() != null)
			GPGMultiplayer.sendReliableRealtimeMessageToAll(System.Text.Encoding.UTF8.GetBytes(msg));
	}

	/// <summary>Notes a player's character; the race loads, once, when every player has one.</summary>
	public void addCharNames(string participantId, string charName)
	{
		allPlayersCharNamesDict[participantId] = charName;
		if (!gameLoading && allPlayersCharNamesDict.Count >= requiredPlayerstoStart)
		{
			gameLoading = true;
			if (PopupManager.mee) PopupManager.mee.hideAllPopups();
			Application.LoadLevel("Game");
		}
	}

	void roomConnected(bool connected)
	{
		if (!connected)
		{
			gotoGameMode();
			return;
		}
		allPlayersCharNamesDict.Clear();
		allPlayersDict.Clear();
		gameLoading = false;
		List<string> ids = GPGMultiplayer.getParticipantIds();
		requiredPlayerstoStart = ids.Count;
		string me = GPGMultiplayer.getCurrentPlayerParticipantId(), first = me;
		foreach (string id in ids)
			if (string.CompareOrdinal(id, first) < 0) first = id;
		if (first == me)
		{
			currentThemename = Random.Range(1, 6).ToString();
			tellToAll("theme_" + currentThemename);
		}
		if (fromInvitation)
		{
			// Joined: the invited player now picks a character, which characterSelTween tells.
			fromInvitation = false;
			if (characterSelTween.mee)
			{
				PopupManager.mee.hideAllPopups();
				characterSelTween.mee.playOrBuy.SetActive(true);
			}
		}
		else
		{
			addCharNames(me, characterSelTween.charSelected);
			tellToAll("oppchar_" + characterSelTween.charSelected);
		}
	}

	void messageReceived(string sender, byte[] data)
	{
		string msg = System.Text.Encoding.UTF8.GetString(data);
		BasePlayerForMulti p;
		if (msg.StartsWith("oppchar_")) addCharNames(sender, msg.Substring(8));
		else if (msg.StartsWith("theme_")) currentThemename = msg.Substring(6);
		else if (msg == "finish") finishRace();
		else if (allPlayersDict.TryGetValue(sender, out p) && p)
		{
			if (msg == "move_R") p.RightTurn();
			else if (msg == "move_L") p.LeftTurn();
			else if (msg == "move_J") p.Jump();
			else if (msg == "move_D") p.Roll();
		}
	}

	/// <summary>An invitation is taken at once; the character page then shows while the room joins.</summary>
	void invitationReceived(string invitationId)
	{
		fromInvitation = true;
		MenuPage.isSinglePlayer = false;
		missionsScript.missionsEnabled = false;
		MultiSetup.myWorkIs = "invitations";
		Application.LoadLevel("characterSelection");
		GPGMultiplayer.acceptInvitation(invitationId);
	}

	/// <summary>The first to finish ends the race: every runner stops, and the ranking follows 2 s later.</summary>
	void finishRace()
	{
		if (MyGameState != GameState.Playing) return;
		MyGameState = GameState.Finished;
		foreach (BasePlayerForMulti p in allPlayersDict.Values)
			if (p)
			{
				p.StopRun = true;
				p.rigidbody.velocity = Vector3.zero;
			}
		Invoke("showRanking", 2f);
	}

	void showRanking() { MyGameState = GameState.InRankingPage; }
}
