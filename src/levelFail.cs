/*
 * Runs the end-of-run screen: on load it animates its elements in, saves the best distance, plays
 * the menu music and refreshes remote scores. Once the player has stopped, OnGUI adds the run's
 * coins to the saved total, submits the best distance and unlocks distance achievements a single
 * time. Update sends taps on named colliders to a pop sound and a delayed scene change through the
 * loading scene, and keeps the three text labels in step with the saved totals.
 */
using UnityEngine;
using System.Collections ;


public class levelFail : MonoBehaviour  
{

	GUIStyle textStyle = new GUIStyle();
	public GUIStyle textStyle2 = new GUIStyle();
	
	
	public Font _font;
	GUITexture menuBg;
	
	GUITexture  audioBtn;
	GUITexture resetBtn;
	GUITexture homeBtn;
	GUITexture mGamesBtn;
	GUITexture achivements;
	Ray ray;
	RaycastHit hit;
	
	GUITexture google;
	GUITexture noAds;
	public TextMesh highTxt;
	public TextMesh Distance;
	
	public string levelName ;
	int TotalCoins;
	public TextMesh Coins ;
	int TotalDistancePrev;
	int TotalDistance;
	public GameObject fbButton;

	int BestDistance ;

	public GameObject[] Buttons;
	
	public AudioClip bgSound,popsSound;
	private int []charsArr;
	
	public GameObject bg1;
	public GameObject [] allElements;
	float _delay=0.5f;
	
	void Awake()
	{
		if(PopupManager.mee)
		{PopupManager.mee.hideAllPopups();}

		// Runs gameConfigs' actions for this page two seconds after the screen opens, called by
		// name through Invoke.
		Invoke("runActionsFun",2);
		animateAllButtons();
		// Must run before OnGUI's save block: it leaves the stored distance at the larger of the
		// old best and this run.
		distanceFun();
		
		if(FB.IsLoggedIn)
		{
			if(fbButton)
			{
			}
		}	
		
		
		if(parseScoreLoaderScript.obj){parseScoreLoaderScript.obj.getAllScoresFromParse(0);}
		
		// Read only when the character-selection singleton exists, as its TOTAL sets the expected
		// length.
		if(characterSelTween.mee)
			charsArr =PlayerPrefsX.GetIntArray(GameEnums.charsLockStatus,0,characterSelTween.mee.TOTAL);
		
		BGSoundManager.Instance.PlayAudioClip(bgSound);
		BGSoundManager.Instance.SetVolume(50);
		StartCoroutine(_playSounds());
	}
	
	/// <summary>
	/// Needs at least three Buttons. The positions of the first two are saved before all are
	/// hidden, then two buttons are shown in those two slots: with missions off, 0 takes the first
	/// slot and 2 the second; with missions on, 2 takes the first slot and 1 the second.
	/// </summary>
	void managePlayButtons()
	{
		
	
		
		
		Vector3 tempPos1=Buttons[0].transform.position;
		Vector3 tempPos2=Buttons[1].transform.position;

		for(int i=0;i<Buttons.Length;i++)
		{
			Buttons[i].SetActive(false);
		}

		if(!missionsScript.missionsEnabled)
		{
			Buttons[0].SetActive(true);
			Buttons[2].SetActive(true);
			Buttons[0].transform.position=tempPos1;
			Buttons[2].transform.position=tempPos2;
		}
		else
		{
			Buttons[1].SetActive(true);	
			Buttons[2].SetActive(true);
			Buttons[2].transform.position=tempPos1;
			Buttons[1].transform.position=tempPos2;
		}
			
	}
	
	IEnumerator _playSounds(){
		yield return new WaitForSeconds(1f);
	}
	
	void distanceFun()
	{
		// Example: a stored best of 800 and a run of 950 store 950; a run of 600 leaves 800.
		if(SmoothFollowCs.distanceTraveled>PlayerPrefs.GetInt(GameEnums.Distance))
		{
			PlayerPrefs.SetInt(GameEnums.Distance,SmoothFollowCs.distanceTraveled);
		}

		if(InitializeParseUser.mee){
			// The stored best, not this run's distance, is what gets sent.
			InitializeParseUser.mee.saveUserDataToParse("level0",PlayerPrefs.GetInt(GameEnums.Distance));}
	}
	
	void runActionsFun()
	{
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page);
	}
	
	
	void animateAllButtons()
	{
		_delay=0.2f;
		iTween.FadeFrom (bg1,iTween.Hash("a",0,"time",0.25f,"delay",0));
		
		// Each non-null element adds 0.15 to the delay before its tween, so the first starts at
		// 0.35 s and the second at 0.5 s; null entries are skipped without adding delay.
		for(int i=0;i<allElements.Length;i++)
		{
			GameObject go=allElements[i];
			if(!go){continue;}
			_delay+=0.15f;
			// Index 6 only fades, even if it is one of the last two; otherwise the last two fade
			// in while shrinking from 4x, and the rest grow from zero.
			if(i==6)
			{
				iTween.FadeFrom(go,iTween.Hash("a",0,"time",1,"delay",_delay ));
			}
			
			else if (i<allElements.Length-2)
			{iTween.ScaleFrom ( go,iTween.Hash ("x",0,"y",0,"z",0,"time",1,"delay", (_delay),  "easetype",iTween.EaseType.easeOutBack ));}
			else
			{
				iTween.FadeFrom(go,iTween.Hash("a",0,"time",0.5f,"delay",_delay ));
				iTween.ScaleFrom ( go,iTween.Hash ("x",4,"y",4,"z",0,"time",1,"delay", (_delay),  "easetype",iTween.EaseType.easeOutBack ));
			}
			
		}
	}
	
	
	int []arr2;
	
	
	bool scoresSaved;

	public GUIStyle replayStyle;
	public GUIStyle menuStyle;
	public GUIStyle MgamesStyle;
	public GUIStyle LBoardsStyle;
	public GUIStyle AchivementsStyle;
	public GUIStyle patch;
	public GUIStyle TryAgainStyle;
	
	
	void OnGUI() 
	{
		textStyle.normal.textColor = Color.white;
		textStyle.fontStyle=FontStyle.Normal;
		textStyle2.fontStyle=FontStyle.Bold;
		textStyle.font = _font;
		// Text scales with screen width: 1080 pixels gives sizes 60 and 54.
		textStyle.fontSize = Screen.width/18;
		textStyle2.fontSize = Screen.width/20;
		
		


		// scoresSaved makes this block run once per screen, since OnGUI runs several times a frame. A
		// second pass would add the run's coins again.
		if(PlyerMStright.playerStraight.StopRun && !scoresSaved)
		{
			// Adds this run's coins to the saved total; for example, 300 saved plus 25 collected
			// gives 325.
			TotalCoins = PlayerPrefs.GetInt(GameEnums.Coins) + Gui_PlayArea.gui.Coins;
			PlayerPrefs.SetInt(GameEnums.Coins,TotalCoins);
			
		
			
			// distanceFun has already stored the larger value, so with a best of 800 and a run of
			// 950 the stored read gives 950 and BestDistance is 950.
			TotalDistancePrev = PlayerPrefs.GetInt(GameEnums.Distance);
			TotalDistance = SmoothFollowCs.distanceTraveled;
			
			if(TotalDistance>TotalDistancePrev)
			{
				BestDistance = TotalDistance;
			}
			else {
				BestDistance = TotalDistancePrev;
			}
	
		
			PlayGameServices.submitScore(GSConfig.LB_1,BestDistance);
			
			PlayGameServices.unlockAchievement(GSConfig.ACH_1,true);
			
			// The comparisons are strict: a best of exactly 1000 unlocks only ACH_1, while 2500
			// unlocks ACH_1 to ACH_3.
			if(BestDistance>1000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_2,true);
			if(BestDistance>2000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_3,true);
			if(BestDistance>3000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_4,true);
			if(BestDistance>5000)
				PlayGameServices.unlockAchievement(GSConfig.ACH_5,true);
			
			scoresSaved=true;
		}
		
	}


	void Update()
	{
		// Taps are ignored while the FB popup is open, so they don't reach the buttons behind it.
		if(MenuPage.IsFBPopupOpened){return;}
		
		if(Input.GetMouseButtonDown(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.transform.name=="replay"){
					SoundManager.Instance.PlayAudioClip(popsSound);
					// The delay lets the pop sound start before the scene change.
					Invoke("gotoGameSingle",0.5f);
				}
				if(hit.transform.name=="CharSelection"){
					SoundManager.Instance.PlayAudioClip(popsSound);
					Invoke("gotoCharSelection",0.3f);
				}
				
				if(hit.transform.name=="home")
				{
					
					
					SoundManager.Instance.PlayAudioClip(popsSound);
					Invoke("gotoToMenu",0.3f);
				}
				if(hit.transform.name=="mg"){
					SoundManager.Instance.PlayAudioClip(popsSound);
					gameConfigs.moreGames();
				}
					
				
				
				if(hit.transform.name=="achievs")
				{
					SoundManager.Instance.PlayAudioClip(popsSound);

					if(!PlayGameServices.isSignedIn())
					{PlayGameServices.authenticate ();}
					else {		PlayGameServices.showAchievements();}
					
				}
				
				if(hit.transform.name=="LB")
				{
					SoundManager.Instance.PlayAudioClip(popsSound);
					
					if(!PlayGameServices.isSignedIn())
					{PlayGameServices.authenticate ();}
					else
					{
						PlayGameServices.showLeaderboard(GSConfig.LB_1);
					}
				}
				
				
				if(hit.transform.name=="fb")
				{
					SoundManager.Instance.PlayAudioClip(popsSound);
				}
				
				
				if(hit.transform.name=="missions")
				{
					SoundManager.Instance.PlayAudioClip(popsSound);
					// Set before navigating; the same flag also decides which buttons
					// managePlayButtons shows.
					missionsScript.missionsEnabled=true;
					Invoke("gotoToMissions",0.3f);
				}
				if(hit.transform.name=="Mode"){
					SoundManager.Instance.PlayAudioClip(popsSound);
					Invoke("gotoToMode",0.3f);}
				
			}
		}
		
		
		
		// The labels show 0 until OnGUI's save block has filled these fields.
		highTxt.text = BestDistance.ToString ();
		Coins.text = TotalCoins.ToString ();
		Distance.text = TotalDistance.ToString ();
		
		
	}
	
	void gotoGameSingle()
	{
		
		if(SliderControlHorizontal.mee)
			SliderControlHorizontal.mee.HideMe();
		
		// Each goto method hides the slider if there is one, stores its target in
		// Loading.levelName and opens LoadingScene rather than the target directly.
		Loading.levelName ="Game_Single";
		Application.LoadLevel("LoadingScene");
	}	

	void gotoCharSelection()
	{
		
		if(SliderControlHorizontal.mee)
			SliderControlHorizontal.mee.HideMe();
		
		Loading.levelName ="characterSelection";
		Application.LoadLevel("LoadingScene");
	}	
	
	void gotoToMenu()
	{
		
		if(SliderControlHorizontal.mee)
			SliderControlHorizontal.mee.HideMe();
		
		Loading.levelName ="Menu";
		Application.LoadLevel("LoadingScene");
	}
	void gotoToMode()
	{
		
		if(SliderControlHorizontal.mee)
			SliderControlHorizontal.mee.HideMe();
		
		Loading.levelName ="selectYourGameMode";
		Application.LoadLevel("LoadingScene");
	}

	void gotoToMissions()
	{
		
		if(SliderControlHorizontal.mee)
			SliderControlHorizontal.mee.HideMe();
		
		Loading.levelName ="LevelSelection";
		Application.LoadLevel("LoadingScene");
	}
	
}
