/*
 * Drives the pause menu. Enabling it speeds up the title animation and staggers its elements in.
 * While Gui_PlayArea.gamePause is set, taps through the UI camera on reset, home or closebutton
 * restore normal time and then reload the level, go to Menu, or hide the menu and resume with the
 * game music.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pause overlay. Sound effects are muted while it is enabled and set back from mute.isMuted when it
/// is disabled.
/// </summary>
public class pauseScreen : MonoBehaviour {
	GUITexture menuBg;

	//Button Sprite Renderers
	public Transform audioBtn;
	public SpriteRenderer resetBtn;
	public SpriteRenderer homeBtn; 
	public SpriteRenderer mGamesBtn;
	public SpriteRenderer closeBtn;
	public GameObject LoadingImg;
	
	public GameObject titleBase;
	public GameObject[] _allElements;
	float delay=0.1f;
	
	
	Ray ray;
	RaycastHit hit;
	public string levelName ;
	public Color selectedOverColor = new Color();

	// Use this for initialization
	void Start () {
		levelName = Application.loadedLevelName;
	}
	
	void OnEnable()
	{
		SoundManager.Instance.IsMute = true;
		print ("OnEnable "+ AudioListener.volume);
		titleBase.GetComponent<Animator>().speed = 2.0f;
		delay=0.2f;
		AnimateAllButtons();
	}

	/// <summary>
	/// Elements start 0.1 s apart from 0.05 s, and null entries are skipped without advancing the
	/// delay. Indices 0 and 1 fade, the last two fade while shrinking from 5x with a bounce, and
	/// the rest grow from zero.
	/// </summary>
	void AnimateAllButtons()
	{
		delay=0.05f;
		for(int i=0;i<_allElements.Length;i++)
		{
			GameObject go=_allElements[i];
			if(!go){continue;}
			if(i == 0 || i == 1){
				iTween.FadeFrom(go,iTween.Hash("a",0,"time",0.5f,"delay",delay ));
			}else if(i < _allElements.Length-2){
				iTween.ScaleFrom ( go,iTween.Hash ("x",0,"y",0,"time",0.5f,
				                                "delay",delay ,"easetype",iTween.EaseType.easeOutBack ));}
			else{
				iTween.FadeFrom(go,iTween.Hash("a",0,"time",0.15f,"delay",delay ));
				iTween.ScaleFrom ( go,iTween.Hash ("x",5,"y",5,"time",0.25f,
				                                "delay",delay ,"easetype",iTween.EaseType.easeOutBounce ));
			}
			delay+=0.1f;
		}
	}

	void OnDisable()
	{
		titleBase.GetComponent<Animator>().speed = 1.0f;
		print ("OnDisable "+ AudioListener.volume);
		SoundManager.Instance.IsMute = mute.isMuted;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Input is read only while the game is paused.
		if(!Gui_PlayArea.gamePause){
			return;
		}
		if(Input.GetMouseButtonDown(0)){
			// Rays come from the play area's UI camera, not Camera.main, so hits are tested
			// against what that camera shows.
			ray = Gui_PlayArea.gui.UICamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray,out hit)){
				if(hit.transform.name=="reset"){
					
					// Time is restored before the reload, because Unity's time scale carries over
					// into the newly loaded scene.
					Time.timeScale = 1;
					resetFun();
				}
				if(hit.transform.name=="home"){
					print("hit to"+hit.transform.name);
					Time.timeScale = 1;	
					Application.LoadLevel("Menu");
				}
				
				if(hit.transform.name=="closebutton"){
					
					Time.timeScale = 1;
					contineGame();
					BGSoundManager.Instance.PlayAudioClip(Gui_PlayArea.gui.GameBgSound);
				}
			}
		}
	}
	
	IEnumerator loadLevelWithDelay(string name) {
        yield return new WaitForSeconds (0.5f);
		Application.LoadLevel(name);
	}
	
	void contineGame(){
		// SetActive(false) runs OnDisable at once, so SoundManager takes isMuted's value; isMuted then
		// stays as the player saved it.
		this.gameObject.SetActive(false);
		Time.timeScale = 1;
		Gui_PlayArea.gamePause = false;
		if(mute.isMuted){
			mute.isMuted=bool.Parse (PlayerPrefs.GetString (GameEnums.isMuted, "false"));
		}
	}

	void resetFun(){
		// Disabling first runs OnDisable, which hands SoundManager the saved mute setting before
		// the reload.
		this.gameObject.SetActive(false);
		Time.timeScale = 1;
		Gui_PlayArea.gamePause = false;
		LoadingImg.SetActive(true);
		// Set before LoadLevel so the reloaded scene starts from its entry camera setup.
		MironoMultiManager.MyGameState = MironoMultiManager.GameState.EntryCameraAnimationSetup;
		Application.LoadLevel(Application.loadedLevelName);
		
		if(mute.isMuted){
			mute.isMuted=bool.Parse (PlayerPrefs.GetString (GameEnums.isMuted, "false"));
		}
	}
}
