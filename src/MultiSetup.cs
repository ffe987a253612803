using UnityEngine;

/// <summary>
/// The game-mode screen's taps, by the name of the button hit: singlePlayer, quickRun,
/// runWithFriends and missions.
/// </summary>
public class MultiSetup : MonoBehaviour {

	/// <summary>
	/// "quickRun", "runWithFriends", or "invitations" set by the multiplayer manager:
	/// characterSelTween.checkMsgs starts that kind of match.
	/// </summary>
	public static string myWorkIs = string.Empty;

	Ray ray;
	RaycastHit hit;

	void Update () {
		if(Input.GetMouseButtonDown(0)){
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit)){
				switch(hit.transform.name){
				case "singlePlayer":
					MenuPage.isSinglePlayer = true;
					missionsScript.missionsEnabled = false;
					Application.LoadLevel("characterSelection");
					break;
				case "quickRun":
				case "runWithFriends":
					MenuPage.isSinglePlayer = false;
					missionsScript.missionsEnabled = false;
					myWorkIs = hit.transform.name;
					Application.LoadLevel("characterSelection");
					break;
				case "missions":
					MenuPage.isSinglePlayer = true;
					missionsScript.missionsEnabled = true;
					Application.LoadLevel("LevelSelection");
					break;
				}
			}
		}
	}
}
