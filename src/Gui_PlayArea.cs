using UnityEngine;

/// <summary>
/// The run's HUD: distance and coins, the pause button (by name "pause", seen by UICamera) and
/// the pause and game-over screens, which wait inactive until they are shown.
/// </summary>
public class Gui_PlayArea : MonoBehaviour
{
	public static Gui_PlayArea gui;
	public static bool gamePause;

	public Camera UICamera;
	public AudioClip GameBgSound;
	public TextMesh distanceTxt;
	public TextMesh coinsTxt;
	public int Coins;
	public GameObject pausePage;
	public GameObject levelFailPage;

	RaycastHit hit;

	void Awake()
	{
		gui = this;
		gamePause = false;
	}

	void Start()
	{
		if (PopupManager.mee) PopupManager.mee.hideAllPopups();
		BGSoundManager.Instance.PlayAudioClip(GameBgSound);
	}

	void Update()
	{
		coinsTxt.text = Coins.ToString();
		if (!gamePause && Input.GetMouseButtonDown(0)
			&& Physics.Raycast(UICamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.transform.name == "pause")
		{
			gamePause = true;
			Time.timeScale = 0;
			BGSoundManager.Instance.StopPlaying();
			pausePage.SetActive(true);
		}
	}
}
