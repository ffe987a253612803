/*
 * Drives a character selection screen where the player steps through the MainChars models with
 * next and previous buttons. A release after such a tap moves the shared static index, plays
 * iTween hop animations for the outgoing and incoming characters, and refreshes the name, the
 * price and the play or buy button. Lock status is an int array persisted through PlayerPrefsX,
 * with element 0 always forced unlocked; buying deducts coins from PlayerPrefs and rewrites the
 * array. Pressing play or buy goes through charsCoinsChecker, which can schedule checkMsgs to load
 * the single-player scene or start one of three multiplayer flows. Awake must run first, since it
 * sets TOTAL, the lock array and the static instance the other methods rely on.
 */
using UnityEngine;


using Parse;
using Prime31;


public class characterSelTween : Prime31.MonoBehaviourGUI {
	//Variables
	bool _isGameInProgress;
	/// <summary>
	/// Position of the shown character in MainChars, kept between 0 and TOTAL by Swipe, and reset
	/// to 0 in Awake.
	/// </summary>
	public static int index;
	public Transform[] place;
	public Material[] levels;    
	public float speed;
	Vector2 firstPressPos;
	Vector2 secondPressPos;
	Vector2 currentSwipe;
	GUITexture[] allChildren;
	/// <summary>
	/// Overwritten in Awake with the highest valid index, MainChars.Length-1, so the value of 10 is
	/// replaced before any use; for example, 6 characters give TOTAL 5.
	/// </summary>
	public int TOTAL = 10;
	float screenWidth;
	float screenHight;
	public GUITexture home;
	public GUITexture bggg;
	/// <summary>
	/// Holds whichever of PlayButton or BuyCharacterButton is current; charsCoinsChecker compares
	/// it with BuyCharacterButton to decide whether to continue to checkMsgs.
	/// </summary>
	public GameObject playOrBuy;
	public GameObject PlayButton;
	public GameObject BuyCharacterButton;
	public Sprite playTexture;
	public Sprite buyTexture;
	public GameObject[] MainChars;
	/// <summary>
	/// Read by index, so it needs at least TOTAL+1 entries, as does charNamesArray.
	/// </summary>
	public int[] priceArray;
	public string[] charNamesArray;
	public TextMesh prices;
	public TextMesh charNames;
	public TextMesh TotalCoins;
	public static characterSelTween mee;
	public GameObject prevButton;
	public GameObject nextButton;
	public GameObject notEnoughCoins;
	public GameObject charUnlockedPop;
	public TextMesh charUnlockedTxt;
	public AudioClip MenuBGClip;
	public AudioClip swipeCharSound;
	public AudioClip BtnClickSound;
	/// <summary>
	/// One entry per character, 1 for unlocked and 0 for locked, sized TOTAL+1 when loaded in
	/// Awake.
	/// </summary>
	private int[] charLockList;
	float scalingObj = 1.5f;
	public GameObject bigCamera;
	private int clickCount = 0;
	RaycastHit hit = new RaycastHit();
	Ray ray = new Ray();
	private static string gameToLoad;
	public Camera rayTargetCam;
	public GameObject totalCoinsPatch;
	int oldVal;
	public float FadeTime = 0.5f;
	bool isMoving = false;
	public GameObject pointToPlace;
	public GameObject pointToPlaceLeft;
	public GameObject pointToPlaceRight;
	public GameObject dummyBg;
	public Vector3 posOfCharacter;
	public GameObject charLoader;
	/// <summary>
	/// Cleared when next or previous is tapped and set again in callEntryAnimationWithDelay, so a
	/// new move cannot start while a transition is still animating.
	/// </summary>
	bool isTouchEnabledForChar = true; 
	float increase = 1f;
	int totallevels = 5;
	
	/// <summary>
	/// Rebuilt every Update as "Player" plus index+1, so index 2 gives "Player3"; checkMsgs sends
	/// it to the other players.
	/// </summary>
	public static string charSelected=string.Empty;
	public static string realCharSelected=string.Empty;
	public static bool iamOponent;
	
	public GameObject[] allElements;
	Vector2 _rotationPoint = Vector2.zero;
	public GameObject _CharacterPowerUpBase;
	public GameObject _CharacterPowerUpBaseText;
	public string[] _CharacterPowerUpContent;
	float yPos;
	/// <summary>
	/// Start delay for the intro animation; animateAllButtons adds 0.3 seconds to it per element.
	/// </summary>
	float _delay = 0.3f;
	float minScaleVal = 0.5f;
	float yPosAfterEntry = -5.52f;
	/// <summary>
	/// While false, Update ignores all input; OnExitOfPowerUpDescription clears it and
	/// OnEntryOfPowerUpDescription sets it again 0.5 seconds later.
	/// </summary>
	public bool isTouchEnabled = true;
	bool goToGameCharact = true;
	
	void Awake() {
		// Records the first character's starting position; the right-move landing in ChangeChars
		// reuses its y.
		posOfCharacter = MainChars[0].transform.position;
		
		BGSoundManager.Instance.PlayAudioClip(MenuBGClip);
		// Characters are addressed 0..TOTAL from here on.
		TOTAL = MainChars.Length-1;
		realCharSelected = string.Empty;
		if(PopupManager.mee )
		{
			PopupManager.mee.hideAllPopups();
		}
		mee =this;
		
		index = 0;
		speed = 5f;
		playOrBuy = BuyCharacterButton;
		PlayButton.SetActive(false);
		BuyCharacterButton.SetActive(true);
		// Loads the stored lock array, using 0 (locked) for missing entries, with length TOTAL+1.
		charLockList = PlayerPrefsX.GetIntArray(GameEnums.charsLockStatus, 0, TOTAL + 1);
		charLockList[0] = 1;
		
		// manageCharData writes the price first, so that checkCharacterLocks can then replace it
		// with "Select" for an unlocked character.
		manageCharData();
		
		animateAllButtons();
		checkCharacterLocks(index);
		// At index 0 there is nothing to go back to.
		prevButton.SetActive(false);
		// Starts the overlays fully transparent; ChangeChars and charsCoinsChecker fade them in
		// later.
		iTween.FadeTo(dummyBg, iTween.Hash("a", 0));
		iTween.FadeTo(notEnoughCoins,iTween.Hash("a", 0,"time",0));
		iTween.FadeTo(charUnlockedPop,iTween.Hash("a", 0,"time",0));
		
		TotalCoins.text = string.Empty + PlayerPrefs.GetInt(GameEnums.Coins).ToString();
		if(home)
		{
			home.pixelInset = new Rect(0f, 0f, Screen.width/10, Screen.width/10);
		}
		
		// Picks the scene that checkMsgs loads in single-player mode.
		if(MenuPage.isSinglePlayer)
		{
			gameToLoad = "Game_Single";
		}
		else
		{
			gameToLoad = "Game";
		}
		MironoMultiManager.mee.allPagesStart ();
		
		// Arriving from an invitation hides the play or buy button and shows the joining popup
		// over the blur board.
		if(MironoMultiManager.fromInvitation)
		{
			playOrBuy.SetActive(false);
			PopupManager.mee.joiningRoom.SetActive(true);
			PopupManager.mee.blurBoard.SetActive(true);
		}
		
		
		PopupManager.mee.waitingPop.SetActive(false);
		PopupManager.mee.waitingPopClose.SetActive(false);
		
		AndroidJavaClass javaPlugin = new AndroidJavaClass("com.example.passmsg.MainActivity");
		javaPlugin.CallStatic ("GPLUS","false");
	}
	
	/// <summary>
	/// Sets every lock entry to _val, then forces the first character unlocked again and saves the
	/// array.
	/// </summary>
	void UnLockAll(int _val){
		for (int i = 0; i < TOTAL + 1; i++)
		{
			charLockList[i] = _val;
		}
		charLockList[0] = 1;
		PlayerPrefsX.SetIntArray(GameEnums.charsLockStatus, charLockList);
	}
	void Update() {
		
		if(!isTouchEnabled) return;
		
		Swipe();
		charSelected="Player"+(index+1);
	}
	
	/// <summary>
	/// Decides the button from the static index: in single-player an unlocked character gets Play
	/// with "Select" and a locked one gets Buy with its price, while in multiplayer every character
	/// gets Play regardless of lock state.
	/// </summary>
	public void checkCharacterLocks(int checkLock) {
		
		if (MenuPage.isSinglePlayer) {
			if (charLockList[index] == 1) {
				playOrBuy = PlayButton;
				PlayButton.SetActive(true);
				BuyCharacterButton.SetActive(false);
				prices.text ="Select";
			} else {
				playOrBuy = BuyCharacterButton;
				BuyCharacterButton.SetActive(true);
				PlayButton.SetActive(false);
				prices.text = priceArray[index].ToString();
			}
		} else {
			playOrBuy = PlayButton;
			PlayButton.SetActive(true);
			BuyCharacterButton.SetActive(false);
			prices.text ="Select";
		}
	}
	
	/// <summary>
	/// On press, raycasts up to 100 units through rayTargetCam and acts on the name of the object
	/// hit; on release, applies any move stored in currentSwipe. Only the next and previous buttons
	/// set currentSwipe: (-5,5) advances and (5,5) goes back.
	/// </summary>
	public void Swipe()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// While the waiting popup's close button is showing, presses reach only the
			// waitingClose target below.
			if(!PopupManager.mee.waitingPopClose.activeInHierarchy)
			{
				firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				_rotationPoint = firstPressPos;
			}
			ray = rayTargetCam.ScreenPointToRay(Input.mousePosition);
			if  (Physics.Raycast(ray, out hit, 100f))
			{
				if(!PopupManager.mee.waitingPopClose.activeInHierarchy) {
					if (hit.transform.name == "backBbtn")
						MironoMultiManager.mee.gotoGameMode();
					if (hit.transform.name == "playOrBuys"){
						SoundManager.Instance.PlayAudioClip(BtnClickSound);
						charsCoinsChecker();
					}
					
					if (hit.transform.name == "Play"){
						SoundManager.Instance.PlayAudioClip(BtnClickSound);
						charsCoinsChecker();
					}
					if (hit.transform.name == "BuyCharacter"){
						SoundManager.Instance.PlayAudioClip(BtnClickSound);
						charsCoinsChecker();
					}
					if (hit.transform.name == "home")
					{
						SoundManager.Instance.PlayAudioClip(BtnClickSound);
						Invoke("goBack",0.3f);
					}
					// Cleared before the next and previous checks, so that any other tap causes no
					// move on release.
					currentSwipe = Vector2.zero;
					if (hit.transform.name == "nextBtn" && isTouchEnabledForChar)
					{
						SoundManager.Instance.PlayAudioClip(BtnClickSound);
						currentSwipe = new Vector2(-5,5);
						isTouchEnabledForChar = false;
					}
					if (hit.transform.name == "prevBtn" && isTouchEnabledForChar) {
						SoundManager.Instance.PlayAudioClip(BtnClickSound);
						isTouchEnabledForChar = false;
						currentSwipe = new Vector2(5,5);
					}
					
					if(hit.transform.name=="StoreButton")
					{
						SoundManager.Instance.PlayAudioClip(BtnClickSound);
						Invoke("gotoStore",0.3f);
					}
					
				} if (hit.transform.name == "waitingClose") {
					SoundManager.Instance.PlayAudioClip(BtnClickSound);
					PopupManager.mee.waitingPop.SetActive(false);
					PopupManager.mee.waitingPopClose.SetActive(false);
					GPGMultiplayer.leaveRoom();
				}
			}
			MovementControl(Input.mousePosition);
		}
		if (Input.GetMouseButtonUp(0)) {
			// Example: at index 2, releasing after a next tap raises index to 3, and ChangeChars
			// then moves MainChars[2] out and MainChars[3] in.
			if (currentSwipe.x < 0f && currentSwipe.y > -0.5f) {
				if (index < TOTAL) {
					index++;
				}
				// Starts hiding the power-up panel, which also blocks input for 0.5 seconds.
				OnExitOfPowerUpDescription();
				ChangeChars("left");
				
			}
			
			if (currentSwipe.x > 0f && currentSwipe.y > -0.5f) {
				if (index > 0)
				{
					index--;
				}
				ChangeChars("right");
				OnExitOfPowerUpDescription();
			}
			// Each arrow is shown only when a move in that direction is still possible.
			if (index > 0) {
				prevButton.SetActive(true);
			} else {
				prevButton.SetActive(false);
			}
			if (index < TOTAL) {
				nextButton.SetActive(true);
			} else {
				nextButton.SetActive(false);
			}
			// Runs on every release, even with no move, so the name, price and button always match
			// the current index.
			manageCharData();
			
			checkCharacterLocks(index);
			
			currentSwipe = Vector2.zero;
			isMoving = true;
			Invoke("moveCompleted",1f);
		}
	}
	
	/// <summary>
	/// If the coins are fewer than the price of a locked character in single-player, the
	/// not-enough-coins message fades in and then out after 2 seconds. Otherwise a locked character
	/// is bought: its price is deducted, it is marked unlocked and saved, and the coin display
	/// counts down. An already unlocked character changes nothing here.
	/// </summary>
	void charsCoinsChecker() {
		print("char "+index+" got selected "+charLockList[index]);
		print(""+ PlayerPrefs.GetInt(GameEnums.Coins)+" priceArray[index] "+priceArray[index]);
		if(PlayerPrefs.GetInt(GameEnums.Coins)<priceArray[index])
		{
			if(charLockList[index] == 0 && MenuPage.isSinglePlayer)
			{
				iTween.FadeTo(notEnoughCoins,iTween.Hash("a", 1,"time",0.5f));
				iTween.FadeTo(notEnoughCoins,iTween.Hash("a", 0,"delay",2));
			}
		}
		else
		{
			if(charLockList[index] == 0)
			{
				PlayerPrefs.SetInt(GameEnums.Coins,PlayerPrefs.GetInt(GameEnums.Coins) - 				priceArray[index]);
				print("substractCoins"+playOrBuy.transform.renderer.material.mainTexture+priceArray[index]);
				charLockList[index] = 1;
				PlayerPrefsX.SetIntArray(GameEnums.charsLockStatus, charLockList);
				// Starts the count from the value shown on screen; for example, 500 coins and a
				// price of 200 count from 500 down to 300 over 1 second through
				// tweenOnUpdateCallBack.
				oldVal = int.Parse(TotalCoins.text);
				iTween.ValueTo(this.gameObject, iTween.Hash ("from", oldVal, "to", PlayerPrefs.GetInt(GameEnums.Coins),
															 "time", 1 ,"onupdatetarget" , this.gameObject, "onupdate" , "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutQuad));
				charUnlockedTxt.text = charNamesArray[index]+" Unlocked";
				iTween.FadeTo(charUnlockedPop,iTween.Hash("a", 1,"time",0.5f));
				iTween.FadeTo(charUnlockedTxt.gameObject,iTween.Hash("a", 1,"delay",0));
				iTween.FadeTo(charUnlockedPop,iTween.Hash("a", 0,"delay",1));
				iTween.FadeTo(charUnlockedTxt.gameObject,iTween.Hash("a", 0,"delay",1));
				
			}
		}

		print(playOrBuy.GetComponent<SpriteRenderer>().sprite);
		// Continues only when the play button is current, meaning the character was already
		// unlocked or the game is multiplayer; after a fresh purchase playOrBuy stays the buy
		// button until the next release calls checkCharacterLocks.
		if(playOrBuy!=BuyCharacterButton)
		{
			Invoke("checkMsgs",0.3f);
			
			print("balam check message on play");
		}
	}
	
	/// <summary>
	/// Called by iTween.ValueTo with each interpolated value, keeping oldVal and the display in
	/// step.
	/// </summary>
	void tweenOnUpdateCallBack(int newValue) {
		
		oldVal = newValue;
		TotalCoins.text = oldVal.ToString();
	} 
	void stopTween() {
		iTween.ScaleTo(totalCoinsPatch,iTween.Hash("x",0.2,"y",0.2,"time",0));
		if(totalCoinsPatch)
			iTween.Stop();
	}
	void moveCompleted()
	{
		isMoving = false;
	}
	
	/// <summary>
	/// "left" means index has just increased, so MainChars[index-1] leaves toward pointToPlaceLeft
	/// and MainChars[index] arrives; any other value means index has just decreased, so
	/// MainChars[index+1] leaves right. The leaving character turns and hops through three short
	/// moves, then descends. The arriving one makes the same hop 0.5 seconds later, lands on
	/// pointToPlace and turns to face y 180 at 1.2 seconds.
	/// </summary>
	void ChangeChars(string str) {
		
		if (str == "left") {
			
			Vector3 jumpPos1 = MainChars[index-1].transform.position + new Vector3 (-3.475f, 3f, 0f);
			Vector3 jumpPos2 = jumpPos1 + new Vector3 (0.2f, -0.3f, 0f);
			Vector3 jumpPos3 = jumpPos1 + new Vector3 (-0.2f, -0.3f, 0f);
			
			// Lands the leaving character at pointToPlaceLeft's x, at height -0.5.
			Vector3 descentPos =new Vector3 (pointToPlaceLeft.transform.position.x, -0.5f, jumpPos1.z);
			
			
			callJumpAnimationOnMoveLeft();
			
			iTween.RotateTo(MainChars[index-1],iTween.Hash("y",  -90  , "time", 0.5f));
			
			iTween.MoveTo(MainChars[index-1],iTween.Hash("position",jumpPos2, "time", 0.25f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index-1],iTween.Hash("position",jumpPos1,"time",0.1f,"delay",0.2f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index-1],iTween.Hash("position",jumpPos3,"time",0.1f,"delay",0.275f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index-1],iTween.Hash("position",descentPos,"time",0.35f,"delay",0.35f,"easetype", iTween.EaseType.linear));
			
		
			
			Vector3 jumpPos4 = new Vector3 (pointToPlace.transform.position.x+2, (MainChars[index].transform.position.y+4), MainChars[index].transform.position.z);
			Vector3 jumpPos5 = jumpPos4 + new Vector3 (0.2f, -0.2f, 0f);
			Vector3 jumpPos6 = jumpPos4 + new Vector3 (-0.2f, -0.3f, 0f);
			Vector3 descentPos2 = new Vector3 (pointToPlace.transform.position.x, -0.5f, MainChars[index].transform.position.z);
			
			
			
			iTween.RotateTo(MainChars[index],iTween.Hash("y",  -90  , "time", 0.1f));
			
			iTween.MoveTo(MainChars[index],iTween.Hash("position",jumpPos5,  "time", 0.25f,"delay",0.5f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index],iTween.Hash("position",jumpPos4,"time",0.1f,"delay",0.7f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index],iTween.Hash("position",jumpPos6,"time",0.1f,"delay",0.775f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index],iTween.Hash("position",descentPos2,"time",0.35f,"delay",0.85f,"easetype", iTween.EaseType.linear));
			
			iTween.RotateTo(MainChars[index],iTween.Hash("y", 180 ,"time",0.3f,"delay",1.2f));
			
			
			
			// Restores the next and previous taps and the idle animations near the end of the
			// arriving character's final turn.
			Invoke("callEntryAnimationWithDelay",1.45f);
		}
		
		else {
			
			
			Vector3 jumpPos1 = MainChars[index+1].transform.position + new Vector3 (2f, 3f, 0f);
			Vector3 jumpPos2 = jumpPos1 + new Vector3 (-0.2f, -0.3f, 0f);
			Vector3 jumpPos3 = jumpPos1 + new Vector3 (0.2f, -0.3f, 0f);
			Vector3 descentPos =new Vector3 (pointToPlaceRight.transform.position.x, -0.5f, jumpPos1.z);
			
			callJumpAnimationOnMoveRight();
			
			iTween.RotateTo(MainChars[index+1],iTween.Hash("y",  90  , "time", 0.5f));
			
			iTween.MoveTo(MainChars[index+1],iTween.Hash("position",jumpPos2, "time", 0.25f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index+1],iTween.Hash("position",jumpPos1,"time",0.1f,"delay",0.2f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index+1],iTween.Hash("position",jumpPos3,"time",0.1f,"delay",0.275f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index+1],iTween.Hash("position",descentPos,"time",0.35f,"delay",0.35f,"easetype", iTween.EaseType.linear));
			
			
			
			
			Vector3 jumpPos4 = new Vector3 (pointToPlace.transform.position.x -2.5f, (MainChars[index].transform.position.y+3), MainChars[index].transform.position.z);
			Vector3 jumpPos5 = jumpPos4 + new Vector3 (-0.2f, -0.3f, 0f);
			Vector3 jumpPos6 = jumpPos4 + new Vector3 (0.2f, -0.3f, 0f);
			Vector3 descentPos2 = new Vector3 (pointToPlace.transform.position.x, -0.5f, MainChars[index].transform.position.z);
			// In this direction the arriving character lands at the y recorded in Awake instead of
			// -0.5.
			descentPos2.y = posOfCharacter.y;
			
			iTween.RotateTo(MainChars[index],iTween.Hash("y",  90  , "time", 0.1f));
			
			iTween.MoveTo(MainChars[index],iTween.Hash("position",jumpPos5,  "time", 0.25f,"delay",0.5f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index],iTween.Hash("position",jumpPos4,"time",0.1f,"delay",0.7f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index],iTween.Hash("position",jumpPos6,"time",0.1f,"delay",0.775f,"easetype", iTween.EaseType.linear));
			iTween.MoveTo(MainChars[index],iTween.Hash("position",descentPos2,"time",0.35f,"delay",0.85f,"easetype", iTween.EaseType.linear));
			
			iTween.RotateTo(MainChars[index],iTween.Hash("y", 180 ,"time",0.3f,"delay",1.2f));
			
			
			// The right move schedules its entry call sooner, after 1.15 seconds.
			Invoke("callEntryAnimationWithDelay",1.15f);
		}
		
		
		// Flashes the dummy background in over 0.2 seconds and back out after 0.5 seconds.
		iTween.FadeTo(dummyBg,iTween.Hash("a",1,"time",0.2f));
		iTween.FadeTo(dummyBg,iTween.Hash("a",0,"time",0.5f,"delay",0.5f));
		SoundManager.Instance.PlayAudioClip(swipeCharSound);
	}
	
	/// <summary>
	/// Plays the action animation on the centred character and the run animation on each neighbour
	/// that exists; index &lt;= TOTAL-1 guarantees that index+1 is within range.
	/// </summary>
	void callEntryAnimationWithDelay()
	{
		isTouchEnabledForChar = true;
		MainChars[index].GetComponent<CharacterAnimationHandler>().actionAnimation();
		
		if(index > 0)
		{
			MainChars[index-1].GetComponent<CharacterAnimationHandler>().RunAnimation();
		}
		
		if(index <= TOTAL-1)
		{
			MainChars[index+1].GetComponent<CharacterAnimationHandler>().RunAnimation();
		}
	}
	/// <summary>
	/// Plays the jump animation for both characters taking part in a left move.
	/// </summary>
	public void callJumpAnimationOnMoveLeft()
	{
		MainChars[index-1].GetComponent<CharacterAnimationHandler>().JumpAnimation();
		MainChars[index].GetComponent<CharacterAnimationHandler>().JumpAnimation();
	}
	public void callJumpAnimationOnMoveRight()
	{
		MainChars[index+1].GetComponent<CharacterAnimationHandler>().JumpAnimation();
		MainChars[index].GetComponent<CharacterAnimationHandler>().JumpAnimation();
	}
	public void additionalJumpAnimation()
	{
		MainChars[index].GetComponent<CharacterAnimationHandler>().additionalJumpAnimation();
	}
	void goBack() {
		Application.LoadLevel("selectYourGameMode");
	}
	
	/// <summary>
	/// Shows the loader, then loads the store scene asynchronously.
	/// </summary>
	void gotoStore() {
		charLoader.SetActive(true);
		if (PopupManager.mee) 
		{
			PopupManager.mee.showLoadingAnim();
		}
		Application.LoadLevelAsync("StorePage");
		
		
	}
	/// <summary>
	/// The price text set here may be replaced by checkCharacterLocks, which is called after it.
	/// </summary>
	void manageCharData() {
		
		prices.text = priceArray[index].ToString();
		charNames.text = charNamesArray[index];
	}
	void deactiveAll(GameObject[] gos) {
		foreach(GameObject go in gos) {
			go.SetActive(false);
		}
	}
	
	/// <summary>
	/// In multiplayer, MultiSetup.myWorkIs chooses the flow: "runWithFriends" opens the player
	/// selector, "quickRun" shows the waiting popup and sets two players to start before starting a
	/// quick match, and "invitations" sends this player's character to the others. In
	/// single-player, it sets the game state to Playing and loads gameToLoad asynchronously.
	/// </summary>
	void checkMsgs() {
		if(!MenuPage.isSinglePlayer)
		{
			if(MultiSetup.myWorkIs == "runWithFriends")
			{
				PopupManager.mee.showLoadAnimBlur();
				GPGMultiplayer.showPlayerSelector(1,4,1);
			}
			else if(MultiSetup.myWorkIs == "quickRun")
			{
				PopupManager.mee.waitingPop.SetActive(true);
				PopupManager.mee.waitingPopClose.SetActive(true);
				PopupManager.mee.blurBoard.SetActive(true);
				MironoMultiManager.requiredPlayerstoStart = 2;
				GPGMultiplayer.startQuickMatch(1,1,0,1);
			}
			else if(MultiSetup.myWorkIs == "invitations")
			{
				realCharSelected = charSelected;
				print("balatm telling to sender charSelected="+charSelected);
				// Sends "oppchar_" plus the character key, for example "oppchar_Player3", and
				// sends it again 1 second later through sendagain.
				MironoMultiManager.mee.tellToAll("oppchar_"+charSelected);
				Invoke("sendagain",1f);
				
				Debug.Log("balatm told my char name="+charSelected);
				
				// With a participant id, this player's character is registered under that id, and
				// the waiting popup is shown when more than two players are needed; without one,
				// play returns to the game mode screen.
				if(GPGMultiplayer.getCurrentPlayerParticipantId()!=null)
				{
					if(MironoMultiManager.requiredPlayerstoStart>2)
					{
						PopupManager.mee.waitingPop.SetActive(true);
						PopupManager.mee.waitingPopClose.SetActive(true);
						PopupManager.mee.blurBoard.SetActive(true);
						print("jalteria this is invitations synking 1");
					}
					MironoMultiManager.mee.addCharNames(GPGMultiplayer.getCurrentPlayerParticipantId(),charSelected);
					print("jalteria test is 4");
					print("jalteria this is invitations synking 2");
				}
				else{
					Debug.Log("balatm u not joined properly urID="+GPGMultiplayer.getCurrentPlayerParticipantId());
					MironoMultiManager.mee.gotoGameMode();
					print("jalteria this is invitations synking 3");
				}
			}
		}
		else
		{
			MironoMultiManager.MyGameState = MironoMultiManager.GameState.Playing;
			print("balam this is single player");
			charLoader.SetActive(true);
			if (PopupManager.mee) 
			{
				PopupManager.mee.showLoadingAnim();
			}
			Application.LoadLevelAsync(gameToLoad);
		}
	}
	
	public void sendagain()
	{
		MironoMultiManager.mee.tellToAll("oppchar_"+charSelected);
		print("balatm telling to sender charSelected="+charSelected);
	}
	
	void MovementControl(Vector2 position) {
	}
	
	/// <summary>
	/// Calls onStartDisablePowerUp first, so the panel's resting y is stored before the panel is
	/// hidden. Elements start one after another: element 0 at 0.3 seconds, element 1 at 0.6
	/// seconds, and so on. Element 3, unless it is the last, fades up from half alpha and rises
	/// from y -10 with an overshoot, while every other element scales up from zero.
	/// </summary>
	void animateAllButtons() {
		
		onStartDisablePowerUp();
		for(var i = 0 ; i < allElements.Length ; i++) {
			GameObject _element = allElements[i];
			if(!_element) continue;
			if(i == allElements.Length - 1) {
				iTween.ScaleFrom(_element , iTween.Hash("x", 0 ,"y", 0 , "z", 0, "time", 1 , "delay" , _delay));
			}else if( i != 3 ) {
				iTween.ScaleFrom(_element , iTween.Hash("x", 0 ,"y", 0 , "z", 0, "time", 1 , "delay" , _delay));
			}else{
				iTween.FadeFrom(_element, iTween.Hash("a" , 0.5f , "time" , 1f , "delay" , _delay));
				iTween.MoveFrom(_element , iTween.Hash("y" , -10f , "time" , 1f , "delay" , _delay , "easetype" , iTween.EaseType.easeOutBack));
			}
			_delay += 0.3f;
		}
	}
	
	/// <summary>
	/// Records the panel's resting local y, which OnEntryOfPowerUpDescription moves it back to.
	/// </summary>
	void onStartDisablePowerUp() {
		yPos = _CharacterPowerUpBase.transform.localPosition.y;
		_CharacterPowerUpBase.SetActive(false);
		_CharacterPowerUpBase.SetActive(false);
	}
	
	void ActivatePowerUpBase() {
		_CharacterPowerUpBase.SetActive(true);
		_CharacterPowerUpBase.SetActive(true);
	}
	
	/// <summary>
	/// Re-enables input; a description is shown only for an index from 1 up to the content length
	/// minus 1, so index 0 shows none.
	/// </summary>
	void OnEntryOfPowerUpDescription() {
		isTouchEnabled = true;
		if(index < 1 ||  index >= _CharacterPowerUpContent.Length) return;
		_CharacterPowerUpBaseText.GetComponent<TextMesh>().text = _CharacterPowerUpContent[index];
		ActivatePowerUpBase();
		iTween.MoveTo(_CharacterPowerUpBase , iTween.Hash("y" , yPos , "time" , 0.25f) );
	}
	
	/// <summary>
	/// Moves the panel down to yPosAfterEntry over 0.5 seconds and brings it back through
	/// OnEntryOfPowerUpDescription once that time has passed.
	/// </summary>
	void OnExitOfPowerUpDescription() {
		isTouchEnabled = false;
		iTween.MoveTo(_CharacterPowerUpBase , iTween.Hash("y" , yPosAfterEntry , "time" , 0.5f) );
		Invoke("OnEntryOfPowerUpDescription",0.5f);
	}
}
