using UnityEngine;

/// <summary>
/// The store's alert: shows alertPop, with the text set in AlertTxt, for 2 s.
/// </summary>
public class AlertPopUp : MonoBehaviour {

	public static AlertPopUp mee;

	public GameObject alertPop;
	public TextMesh AlertTxt;

	void Awake () {
		mee = this;
	}

	public void showStoreAletPop () {
		alertPop.SetActive(true);
		Invoke("hideAlertPop", 2f);
	}

	void hideAlertPop () {
		alertPop.SetActive(false);
	}
}
