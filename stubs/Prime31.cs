// Stand-in for the Prime31 Android plug-ins (Google billing, Play Games, real-time multiplayer): no store or server is reached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class MonoBehaviourGUI : MonoBehaviour { }

	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(obj); }
	}
}

public class GooglePurchase { public string productId; }

public class GoogleSkuInfo { }

public static class GoogleIABManager
{
	/// <summary>
	/// Never raised here, so no purchase can succeed.
	/// </summary>
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	/// <summary>
	/// Never raised: queryInventory always succeeds.
	/// </summary>
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

	internal static void raisePurchaseFailed(string error, int code) { purchaseFailedEvent?.Invoke(error, code); }
	internal static void raiseQueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { queryInventorySucceededEvent?.Invoke(p, s); }
	internal static void raiseConsumePurchaseSucceeded(GooglePurchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
}

/// <summary>Answers unpaid; only recordOwnedForTest makes a product owned.</summary>
public static class GoogleIAB
{
	public static List<string> ownedProducts = new List<string>();

	/// <summary>
	/// Does nothing with the key; no billing service is bound.
	/// </summary>
	public static void init(string key) { }

	/// <summary>For tests only: the game never calls this.</summary>
	public static void recordOwnedForTest(string productId) { ownedProducts.Add(productId); }

	/// <summary>
	/// Ignores skus: lists every owned product and returns no sku details.
	/// </summary>
	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> owned = new List<GooglePurchase>();
		foreach (string id in ownedProducts)
			owned.Add(new GooglePurchase { productId = id });
		GoogleIABManager.raiseQueryInventorySucceeded(owned, new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		// Always fails with code 1 instead of opening a payment screen.
		GoogleIABManager.raisePurchaseFailed("stand-in store: no payment made", 1);
	}

	public static void consumeProduct(string sku)
	{
		if (ownedProducts.Remove(sku))
			GoogleIABManager.raiseConsumePurchaseSucceeded(new GooglePurchase { productId = sku });
	}
}

public static class PlayGameServices
{
	public static bool signedIn;
	public static Dictionary<string, long> submittedScores = new Dictionary<string, long>();
	public static List<string> unlockedAchievements = new List<string>();

	public static bool isSignedIn() { return signedIn; }
	/// <summary>
	/// Signs in at once, with no sign-in screen.
	/// </summary>
	public static void authenticate() { signedIn = true; }
	/// <summary>
	/// Only logs; no leaderboard screen opens.
	/// </summary>
	public static void showLeaderboard(string leaderboardId) { Debug.Log("PlayGameServices: leaderboard " + leaderboardId); }
	public static void showAchievements() { Debug.Log("PlayGameServices: achievements"); }
	public static void submitScore(string leaderboardId, long score) { submittedScores[leaderboardId] = score; }

	/// <summary>
	/// The notification flag is ignored and nothing is shown.
	/// </summary>
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		if (!unlockedAchievements.Contains(achievementId))
			unlockedAchievements.Add(achievementId);
	}
}

public static class GPGMultiplayerManager
{
	public static event Action<bool> onRoomConnectedEvent;
	public static event Action<string, byte[]> onRealTimeMessageReceivedEvent;
	public static event Action<string> onInvitationReceivedEvent;

	internal static void raiseRoomConnected(bool connected) { onRoomConnectedEvent?.Invoke(connected); }
	internal static void raiseRealTimeMessageReceived(string sender, byte[] message) { onRealTimeMessageReceivedEvent?.Invoke(sender, message); }
	internal static void raiseInvitationReceived(string invitationId) { onInvitationReceivedEvent?.Invoke(invitationId); }
}

/// <summary>This player is "p0"; stand-in opponents are "p1", "p2"...; what they send is what the host hands in.</summary>
public static class GPGMultiplayer
{
	static string currentParticipantId;
	static List<string> participantIds = new List<string>();
	public static List<byte[]> sentMessages = new List<byte[]>();

	public static string getCurrentPlayerParticipantId() { return currentParticipantId; }
	public static List<string> getParticipantIds() { return participantIds; }

	public static void showPlayerSelector(int minPlayers, int maxPlayers, int variant) { openRoom(minPlayers); }

	public static void startQuickMatch(int minAutoMatchPlayers, int maxAutoMatchPlayers, long exclusiveBitmask, int variant)
	{
		openRoom(minAutoMatchPlayers);
	}

	static void openRoom(int opponents)
	{
		List<string> ids = new List<string>();
		for (int i = 1; i <= opponents; i++)
			ids.Add("p" + i);
		enterRoom(ids);
	}

	static void enterRoom(List<string> opponents)
	{
		participantIds = new List<string> { "p0" };
		participantIds.AddRange(opponents);
		currentParticipantId = "p0";
		GPGMultiplayerManager.raiseRoomConnected(true);
	}

	public static void leaveRoom()
	{
		participantIds = new List<string>();
		currentParticipantId = null;
	}

	public static void sendReliableRealtimeMessageToAll(byte[] message) { sentMessages.Add(message); }

	public static void receiveMessage(string senderParticipantId, byte[] message)
	{
		GPGMultiplayerManager.raiseRealTimeMessageReceived(senderParticipantId, message);
	}

	/// <summary>The invitation's id is the inviter's participant id.</summary>
	public static void receiveInvitation(string inviterParticipantId)
	{
		GPGMultiplayerManager.raiseInvitationReceived(inviterParticipantId);
	}

	public static void acceptInvitation(string invitationId) { enterRoom(new List<string> { invitationId }); }
}
