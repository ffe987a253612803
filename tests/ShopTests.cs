using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>The character selection, the store and its list.</summary>
public class ShopTests
{
	static GameObject Get(string name) { return Engine.Find(name); }
	static string Text(string name) { return Get(name).GetComponent<TextMesh>().text; }
	static float Alpha(string name) { return Get(name).renderer.material.color.a; }
	static int Coins { get { return PlayerPrefs.GetInt(GameEnums.Coins); } }
	/// <summary>
	/// The wait is time run after the tap, so tweens and delayed popups finish before the next
	/// assertion.
	/// </summary>
	static void Tap(string name, float wait = 0) { Assert.Equal("tapped " + name, Player.Do("tap " + name)); Engine.Run(wait); }

	/// <summary>A new run at the character selection, in the mode the game-mode screen sets.</summary>
	static void CharacterSelection(int coins, bool single = true, string work = "")
	{
		// The prefs and mode flags are set after the reset and before Engine.Load, so the scene
		// starts with them.
		Fresh.Start();
		PlayerPrefs.SetInt(GameEnums.Coins, coins);
		MenuPage.isSinglePlayer = single;
		MultiSetup.myWorkIs = work;
		Engine.Load("characterSelection");
		Engine.Run(2);
	}

	[Fact]
	public void CharacterSelectionBuysAndPlays()
	{
		// With 600 coins, Runner 2 at 500 leaves 100 and turns its price text back into "Select".
		CharacterSelection(600);
		Assert.False(Get("prevBtn").activeSelf);
		Assert.Equal("Select", Text("prices"));
		Tap("nextBtn", 1.5f);
		Assert.True(Get("prevBtn").activeSelf);
		Assert.Equal("Runner 2", Text("charNames"));
		Assert.Equal("500", Text("prices"));
		Assert.Equal("Action", Get("Character2").GetComponent<Animator>().state);
		Tap("BuyCharacter", 0.5f);
		Assert.Equal(100, Coins);
		// The lock list has one flag per character, and the second one is now set.
		Assert.Equal("1,1,0,0", PlayerPrefs.GetString(GameEnums.charsLockStatus));
		Assert.Equal("Runner 2 Unlocked", Text("charUnlockedTxt"));
		Assert.Equal(1, Alpha("charUnlockedPop"));
		Engine.Run(0.5f);
		Assert.Equal("100", Text("TotalCoins"));
		Assert.Equal("Select", Text("prices"));
		Assert.Empty(Engine.Errors);
		Tap("Play", 0.5f);
		Assert.Equal("Game_Single", Application.loadedLevelName);
		Assert.Equal("Player2", characterSelTween.charSelected);
	}

	[Fact]
	public void CharacterSelectionKeepsBoundsAndCoins()
	{
		// 100 coins is short of the third character's price, so the buy shows the popup and writes
		// neither coins nor the lock key.
		CharacterSelection(100);
		Tap("nextBtn", 1.5f);
		Tap("nextBtn", 1.5f);
		Tap("BuyCharacter", 0.5f);
		Assert.Equal(1, Alpha("notEnoughCoins"));
		Assert.Equal(100, Coins);
		Assert.False(PlayerPrefs.HasKey(GameEnums.charsLockStatus));
		Assert.True(Get("BuyCharacter").activeSelf);
		// Runner 4 is the last character, so the next button is hidden there.
		Tap("nextBtn", 1.5f);
		Assert.Equal("Runner 4", Text("charNames"));
		Assert.False(Get("nextBtn").activeSelf);
		Tap("prevBtn", 1.5f);
		Assert.Equal("Runner 3", Text("charNames"));
		Assert.Empty(Engine.Errors);
		Tap("home", 0.5f);
		Assert.Equal("selectYourGameMode", Application.loadedLevelName);

		// A bought character stays bought on the next visit.
		PlayerPrefs.SetString(GameEnums.charsLockStatus, "1,1,0,0");
		// Reloading with Runner 2 already unlocked offers Select and Play at once, with no buy
		// step.
		Engine.Load("characterSelection");
		Engine.Run(2);
		Tap("nextBtn", 1.5f);
		Assert.Equal("Select", Text("prices"));
		Assert.True(Get("Play").activeSelf);
	}

	[Fact]
	public void MultiplayerModesStartTheirMatch()
	{
		// Quick run and run-with-friends come in through the mode setup, while invitations come in
		// through an accepted invite that loads the character selection itself.
		foreach (string work in new[] { "quickRun", "runWithFriends", "invitations" })
		{
			if (work == "invitations")
			{
				Fresh.Start();
				Assert.Equal("invitation from p1", Player.Do("invite p1"));
				Assert.Equal("characterSelection", Application.loadedLevelName);
				Engine.Run(2);
			}
			else CharacterSelection(0, false, work);
			Tap("nextBtn", 1.5f);
			Assert.Equal("Select", Text("prices"));
			Tap("Play", 0.5f);
			Assert.Equal("p0", GPGMultiplayer.getCurrentPlayerParticipantId());
			// The choice goes out as UTF-8 text, and the match waits in the selection scene until
			// the opponent's choice arrives.
			Assert.Contains("oppchar_Player2", GPGMultiplayer.sentMessages.Select(m => Encoding.UTF8.GetString(m)));
			Assert.Equal("characterSelection", Application.loadedLevelName);
			Assert.Empty(Engine.Errors);
			// The opponent's message fills the name table for both participants and starts the
			// game scene.
			Player.Do("recv p1 oppchar_Player3");
			Assert.Equal("Game", Application.loadedLevelName);
			Assert.Equal("Player2", MironoMultiManager.mee.allPlayersCharNamesDict["p0"]);
			Assert.Equal("Player3", MironoMultiManager.mee.allPlayersCharNamesDict["p1"]);
		}
	}

	[Fact]
	public void StoreGivesRewardsOnceAndPacksNeedPayment()
	{
		// Each reward pays once, so the second tap adds nothing: 2000 for the recommendation, 2000
		// for the share and 5000 for the invite give 9000.
		CharacterSelection(0);
		Tap("StoreButton", 0.5f);
		Assert.Equal("StorePage", Application.loadedLevelName);
		Tap("Recommend");
		Tap("Recommend");
		Assert.Equal(2000, Coins);
		Tap("Share", 2.1f);
		Tap("Share", 2.1f);
		Assert.Equal(4000, Coins);
		Tap("invite", 2.1f);
		Tap("invite", 2.1f);
		Assert.Equal(9000, Coins);
		// Without an owned purchase the pack buttons credit nothing and raise no alert.
		Tap("BoosterPackBuy");
		Tap("MegaKeysPackBuy");
		Assert.Equal(9000, Coins);
		Assert.Equal(0, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.False(Get("alertPop").activeSelf);
		Tap("Home");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(9000, Coins);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StoreConsumesOwnedPacks()
	{
		Fresh.Start();
		Engine.Load("StorePage");
		Engine.Run(0.1f);
		Engine.Load("StorePage"); // a second visit credits a pack once too
		// The private SKU list is read by reflection, so these indexes follow its order.
		string[] skus = (string[])typeof(storeTween).GetField("skus", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(Object.FindObjectOfType<storeTween>());
		GoogleIAB.recordOwnedForTest(skus[1]);
		GoogleIAB.recordOwnedForTest(skus[7]);
		Engine.Run(0.1f);
		// The owned entries are consumed, and the pack at index 1 gives 10000 coins and the one at
		// index 7 gives 25 keys, each credited once despite the second visit.
		Assert.Equal(10000, Coins);
		Assert.Equal(25, PlayerPrefs.GetInt(GameEnums.Keys));
		Assert.Empty(GoogleIAB.ownedProducts);
		Assert.True(Get("alertPop").activeSelf);
		Assert.Equal("Added 25 Keys Successfully", Text("AlertTxt"));
		Engine.Run(2);
		Assert.False(Get("alertPop").activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StoreListDragsGlidesAndEasesBack()
	{
		// The list opens with an animation, so its borders are hidden and the second element is
		// scaled down until about 1.7 seconds in.
		Fresh.Start();
		Engine.Load("StorePage");
		Engine.Run(0.2f);
		Assert.False(Get("topBorder").activeSelf);
		Assert.True(Get("storeElement2").transform.localScale.x < 1);
		Engine.Run(1.5f);
		Assert.True(Get("topBorder").activeSelf && Get("BottomBorder").activeSelf);
		Assert.Equal(1, Get("storeElement2").transform.localScale.x);
		Transform list = Get("StoreList").transform;
		// A swipe moves the list at once, it keeps gliding afterwards, and it settles near -6 once
		// past the lower end.
		Player.Do("swipe down");
		float y = list.position.y;
		Assert.True(y < -1);
		Engine.Run(0.2f);
		Assert.True(list.position.y < y);
		Engine.Run(3);
		Assert.InRange(list.position.y, -6.05f, -6f);
		// Three swipes up carry it past 3.5, and it then eases back to about 3.
		for (int i = 0; i < 3; i++) Player.Do("swipe up");
		Assert.True(list.position.y > 3.5f);
		Engine.Run(3);
		Assert.InRange(list.position.y, 3f, 3.05f);
		Assert.Empty(Engine.Errors);
	}
}
