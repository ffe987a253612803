/*
 * Runs the main menu scene. Start fills in default saved values for any missing PlayerPrefs keys
 * (distance 0, coins 100, keys 3, missions unlocked 1), sets this object's audio mute from
 * mute.isMuted and plays the menu music through BGSoundManager. Awake, which Unity runs before
 * Start, resets the menu and settings panels, starts the staggered button and title animations and
 * passes a string from a static Java call to gameConfigs.mee.myreferrer. Update turns each tap
 * into a raycast and acts on the name of the object hit: it toggles the settings panel through
 * show, starts the game mode half a second after Play, or opens leaderboards and achievements.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class MenuPage : MonoBehaviourGUI
{
		/// <summary>
		/// Static, so it keeps its value across scene loads; Opponent reads it to pick its speed
		/// and to decide whether obstacles make it fall.
		/// </summary>
		public static bool isSinglePlayer=true;
		public static bool IsFBPopupOpened;


		public GameObject title,NinjaTitle,Player,FBShare,Achievments,playBtn;
	
	public AudioClip Menu_BG;
	public AudioClip BtnClickSound;
	
	/// <summary>
	/// Incremented once per Awake and never reset here, so it counts menu loads for the whole
	/// session.
	/// </summary>
	public static int showedtimes;
		
		/// <summary>
		/// Static; Awake clears it with the panel it hides, so the first tap on Settings opens it.
		/// </summary>
		private static bool showSettings = false;
		
	public GameObject MenuPageManager,SettingsManager;

	public GameObject[] SettingsPageAllElements;
	
	/// <summary>
	/// Running delay for the button scale-in; animateAllButtons resets it to 0.5 and adds 0.35 per
	/// element.
	/// </summary>
	float _delay=1.0f;
	
	/// <summary>
	/// Running delay for the settings entrance animation; reset to 0.1 on each open and raised by
	/// 0.15 per animated element.
	/// </summary>
	float settingsDelay=0.1f;
		
	AsyncOperation op;
		
	public GameObject title1,title2,title3,title4, bg1;

	public GameObject[] allElements;
	
	public GameObject settingsPatch;
	
	private RaycastHit hit;
	private Ray ray;
	public Camera rayCastCamera;
	
	public GUIStyle buyProSkin;
		
		void Start ()
		{
				if (!PlayerPrefs.HasKey (GameEnums.Distance)) {
						PlayerPrefs.SetInt (GameEnums.Distance, 0);
				}
				if (!PlayerPrefs.HasKey (GameEnums.Coins)) {
						PlayerPrefs.SetInt (GameEnums.Coins, 100);
				}
				if (!PlayerPrefs.HasKey (GameEnums.Keys)) {
						PlayerPrefs.SetInt (GameEnums.Keys, 3);
				}
				if (!PlayerPrefs.HasKey (GameEnums.missionsUnlocked)) {
						PlayerPrefs.SetInt (GameEnums.missionsUnlocked, 1);
				}
		
		audio.mute = mute.isMuted;
				BGSoundManager.Instance.PlayAudioClip (Menu_BG);
	
	}
	
	void Awake ()
	{
				MenuPageManager.SetActive (true);
				SettingsManager.SetActive (false);
				showSettings = false;


				showedtimes++;
				animateAllButtons ();
		
				if (PopupManager.mee) {
						PopupManager.mee.blurBoard.SetActive (false);
				}
				gameConfigs.mee.runActions (gameConfigs.MENU_page);
				
				// The class handle is kept on gameConfigs.jo; the string returned by its static
				// method goes to gameConfigs.mee.myreferrer.
				gameConfigs.jo = new AndroidJavaClass ("com.example.passmsg.MainActivity");
				string refe = gameConfigs.jo.CallStatic<string> ("getReferrernow");
				gameConfigs.mee.myreferrer (refe);
			
		titleEffect();
		StartCoroutine(PlayAudio());
		
		MironoMultiManager.mee.allPagesStart();

	}
		
		private void setQualitySettingsOnStart()
		{
				QualitySettings.antiAliasing = 4;
				QualitySettings.blendWeights = BlendWeights.OneBone;
				RenderSettings.fog = false;
		}
		
		
		#region =============== Animations .........
		/// <summary>
		/// Hides the settings patch at once (alpha 0 with zero time, then deactivated) and scales
		/// each element up from zero over one second, with delays of 0.85, 1.2, 1.55 s and so on; a
		/// missing entry ends the loop, so later elements get no animation.
		/// </summary>
		private void animateAllButtons ()
		{
				_delay = 0.5f;
				iTween.FadeTo(settingsPatch.gameObject, iTween.Hash("a", 0, "time", 0, "delay", 0, "easetype", "easeincubic"));
				settingsPatch.SetActive(false);
				foreach (GameObject temp in allElements) {
						if (!temp)
								return;
						_delay += 0.35f;
						iTween.ScaleFrom(temp.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1, "delay", _delay));
				}
		}
		
		/// <summary>
		/// Brings the title pieces in one after another: title1 and title2 stretch up elastically
		/// at 2.5 and 3 s, title3 slides in from x -10 at 3.5 s, and title4 fades in over 2 s
		/// starting at 4 s.
		/// </summary>
		private void titleEffect ()
		{
				iTween.ScaleFrom (title1.gameObject, iTween.Hash ("y", 0, "time", .6f, "delay", 2.5, "easetype", "easeOutElastic"));
				iTween.ScaleFrom (title2.gameObject, iTween.Hash ("y", 0, "time", .6f, "delay", 3, "easetype", "easeOutElastic"));
				iTween.MoveFrom (title3.gameObject, iTween.Hash ("x", -10, "z", 0, "time", .5, "delay", 3.5f));
				iTween.FadeFrom (title4.gameObject, iTween.Hash ("a", 0, "time", 2, "delay", 4, "easetype", "easeincubic"));
		}
		#endregion
		
		
		#region ============ Settings.....
		
	/// <summary>
	/// Opening swaps the active roots and animates elements by index: the first two fade in, the
	/// last three fade in while shrinking from 4x, and the rest scale up from zero with overshoot.
	/// With six elements, index 2 scales and indices 3 to 5 fade and shrink, with delays of 0.1,
	/// 0.25, 0.4 s and so on. Null entries are skipped without adding delay.
	/// </summary>
	private void show (bool open)
	{
		if (open) {
			settingsDelay=0.1f;
			SettingsManager.SetActive(true);
			MenuPageManager.SetActive(false);
			for(int i=0;i<SettingsPageAllElements.Length;i++)
			{
				GameObject temp=SettingsPageAllElements[i];
				if (!temp)
						continue;
				
				if(i<=1) 
				{
					iTween.FadeFrom(temp,iTween.Hash("a",0,"time",0.25f,"delay",settingsDelay));
				}
				else if(i<SettingsPageAllElements.Length-3)
					iTween.ScaleFrom(temp, iTween.Hash("x", 0, "y", 0, "time", 0.25f, "delay", settingsDelay, "easetype", iTween.EaseType.easeOutBack));
				else {
							iTween.FadeFrom(temp, iTween.Hash("a", 0, "time", 0.2f, "delay", settingsDelay, "easetype", iTween.EaseType.linear));
						iTween.ScaleFrom(temp, iTween.Hash("x", 4, "y", 4, "time", 0.25f, "delay", settingsDelay, "easetype", iTween.EaseType.easeOutBack));
				}

				settingsDelay+=0.15f;
			}
		}
		else {
			// Closing only swaps the roots back, with no animation.
			MenuPageManager.SetActive(true);
			SettingsManager.SetActive(false);
			
		}
	}
		#endregion
	
	
				/// <summary>
				/// Plays this object's own AudioSource 1.5 s after Awake, apart from the background
				/// clip.
				/// </summary>
				IEnumerator PlayAudio ()
				{
						yield return new WaitForSeconds (1.5f);
						audio.Play ();
				}
	
		
		void Update ()
		{
				// Matches are made on the hit object's name, so renaming scene objects silently
				// disables their buttons; the ray reaches 100 units.
				if (Input.GetMouseButtonDown (0)) {
						ray = rayCastCamera.ScreenPointToRay (Input.mousePosition);
						if (Physics.Raycast (ray, out hit, 100)) {
								if (hit.transform.name == "FBShare") {
										SoundManager.Instance.PlayAudioClip (BtnClickSound);
								}

								if (hit.transform.name == "Settings") {
										SoundManager.Instance.PlayAudioClip (BtnClickSound);
										if (!showSettings) {
												show (true);
												showSettings = true;
										} else {
												show (false);
												showSettings = false;
										}
								}
								
								// Always closes and clears the flag, so the next Settings tap
								// opens the panel again.
								if (hit.transform.name == "CloseButton") {
										SoundManager.Instance.PlayAudioClip (BtnClickSound);
										show (false);
										showSettings = false;
								}
								
								if (hit.transform.name == "PlayButton") {
										SoundManager.Instance.PlayAudioClip (BtnClickSound);
									// Invoke finds _gotogameMode by its string name, so renaming
									// that method breaks this call.
									Invoke ("_gotogameMode", .5f);
								}

								if (hit.transform.name == "Lboards" ||hit.transform.name == "LeaderBoardBtn") {
										SoundManager.Instance.PlayAudioClip (BtnClickSound);
										// When signed out, the first tap only starts
										// authentication; the leaderboard opens on a later tap.
										if (!PlayGameServices.isSignedIn ()) {
												PlayGameServices.authenticate ();
										} else {
												PlayGameServices.showLeaderboard (GSConfig.LB_1);
										}
								}
								if (hit.transform.name == "Acivements" ||hit.transform.name == "AchievementsBtn") {
										SoundManager.Instance.PlayAudioClip (BtnClickSound);
										if (!PlayGameServices.isSignedIn ()) {
												PlayGameServices.authenticate ();
										} else {
												PlayGameServices.showAchievements ();
										}
								}
								
						}
		}
	}
	
	void _gotogameMode(){
		
		MironoMultiManager.mee.gotoGameMode();
		
	}
}
