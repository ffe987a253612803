/*
 * Builds the character selection and the store: the managers, the buttons placed by slot in call
 * order, and the texts, popups and sounds they are handed. In the store, the pack buttons sit
 * under the drag list, so moving that list moves them. The borders and the alert start hidden.
 */
using UnityEngine;

/// <summary>The character selection and the store.</summary>
public static partial class Scenes
{
	/// <summary>Four characters, "Player1" to "Player4" for the game: the first owned, the others for sale.</summary>
	static partial void CharacterSelection()
	{
		characterSelTween c = Make("characterSelTween").AddComponent<characterSelTween>();
		// The scene's camera is also the one characterSelTween casts rays from.
		c.rayTargetCam = UICamera();
		c.MainChars = new GameObject[4];
		// Prices in character order, 0 for the first.
		c.priceArray = new[] { 0, 500, 1000, 2000 };
		c.charNamesArray = new string[4];
		c._CharacterPowerUpContent = new string[4];
		for (int i = 0; i < 4; i++)
		{
			// Character1 stands at the centre point (x 0) and the others wait at the right point
			// (x 7), all at y -0.5.
			c.MainChars[i] = Make("Character" + (i + 1), null, i == 0 ? 0 : 7, -0.5f, 0);
			c.MainChars[i].AddComponent<Animator>();
			c.MainChars[i].AddComponent<CharacterAnimationHandler>();
			c.charNamesArray[i] = "Runner " + (i + 1);
			// Empty text for the first character, and "Power-up 2" to "Power-up 4" for the rest.
			c._CharacterPowerUpContent[i] = i == 0 ? "" : "Power-up " + (i + 1);
		}
		c.pointToPlace = Make("pointToPlace", null, 0, -0.5f, 0);
		c.pointToPlaceLeft = Make("pointToPlaceLeft", null, -7, -0.5f, 0);
		c.pointToPlaceRight = Make("pointToPlaceRight", null, 7, -0.5f, 0);
		// Slots 0 to 5 go to home, StoreButton, prev, next, Play and BuyCharacter, all on the
		// first row.
		Button("home");
		Button("StoreButton");
		c.prevButton = Button("prevBtn");
		c.nextButton = Button("nextBtn");
		c.PlayButton = Button("Play");
		c.BuyCharacterButton = Button("BuyCharacter");
		c.prices = Text("prices");
		c.charNames = Text("charNames");
		c.totalCoinsPatch = Make("totalCoinsPatch");
		c.TotalCoins = Text("TotalCoins", c.totalCoinsPatch.transform);
		c.notEnoughCoins = Make("notEnoughCoins", null, typeof(SpriteRenderer));
		c.charUnlockedPop = Make("charUnlockedPop", null, typeof(SpriteRenderer));
		c.charUnlockedTxt = Text("charUnlockedTxt", c.charUnlockedPop.transform);
		c.dummyBg = Make("dummyBg", null, typeof(SpriteRenderer));
		c.charLoader = Make("charLoader", null, typeof(charSelectLoader));
		c._CharacterPowerUpBase = Make("CharacterPowerUpBase", null, 0, -3, 0);
		// The field takes the text's object, not the TextMesh.
		c._CharacterPowerUpBaseText = Text("CharacterPowerUpText", c._CharacterPowerUpBase.transform).gameObject;
		c.allElements = new[] { Make("title"), c.totalCoinsPatch, c.charNames.gameObject, c.prices.gameObject };
		c.MenuBGClip = Clip("MenuBG");
		c.swipeCharSound = Clip("swipeChar");
		c.BtnClickSound = Clip("BtnClick");
	}

	/// <summary>The packs are in the list that StoreDrag drags.</summary>
	static partial void Store()
	{
		UICamera();
		Make("storeTween").AddComponent<storeTween>();
		foreach (string n in new[] { "Recommend", "Share", "invite", "Home" }) Button(n);
		StoreDrag d = Make("StoreDrag").AddComponent<StoreDrag>();
		d.dragObj = Make("StoreList");
		// The pack buttons take slots 4 to 12, after the four top buttons. UltraPack, at slot 8,
		// starts the second row at (-8, 3) within StoreList.
		foreach (string n in new[] { "ProPack", "BoosterPack", "SuperPack", "MegaPack", "UltraPack", "SuperSurplusPack", "SuperSmashPack", "MiniKeysPack", "MegaKeysPack" })
			Button(n + "Buy", d.dragObj.transform);
		// Four "storeElement" objects, separate from the list.
		d.AllElements = Many("storeElement", 4);
		d.topBorder = Make("topBorder");
		d.BottomBorder = Make("BottomBorder");
		d.topBorder.SetActive(false);
		d.BottomBorder.SetActive(false);
		AlertPopUp a = Make("AlertPopUp").AddComponent<AlertPopUp>();
		a.alertPop = Make("alertPop", a.transform);
		a.AlertTxt = Text("AlertTxt", a.alertPop.transform);
		// Hidden until showStoreAletPop shows it for 2 s.
		a.alertPop.SetActive(false);
	}
}
