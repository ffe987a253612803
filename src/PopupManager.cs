using UnityEngine;

/// <summary>
/// Kept across loads with its popups, which are its children, and the loading animation.
/// </summary>
public class PopupManager : MonoBehaviour {

	public static PopupManager mee;

	public GameObject blurBoard, joiningRoom, waitingPop, waitingPopClose, loadingAnim;

	void Awake () {
		mee = this;
		DontDestroyOnLoad(this);
	}

	public void hideAllPopups () {
		blurBoard.SetActive(false);
		joiningRoom.SetActive(false);
		waitingPop.SetActive(false);
		waitingPopClose.SetActive(false);
		loadingAnim.SetActive(false);
	}

	public void showLoadingAnim () {
		loadingAnim.SetActive(true);
	}

	public void showLoadAnimBlur () {
		blurBoard.SetActive(true);
		loadingAnim.SetActive(true);
	}
}
