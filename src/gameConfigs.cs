using UnityEngine;

/// <summary>
/// Kept across loads from the first scene on, so it exists before the menu's Awake. Sends page
/// changes, more games and the referrer to the device's Java side through jo, which MenuPage makes.
/// </summary>
public class gameConfigs : MonoBehaviour {

	public static gameConfigs mee;
	public static AndroidJavaClass jo;

	/// <summary>
	/// Always false: opponents come from the room.
	/// </summary>
	public static bool isAIActivated = false;

	public const int MENU_page = 1;
	public const int INGAME_page = 2;
	public const int LEVELFAIL_page = 3;
	public const int LEVELCOMPLETE_page = 4;

	void Awake () {
		mee = this;
		DontDestroyOnLoad(this);
	}

	/// <summary>
	/// The menu's first Awake calls this before it makes jo; nothing is sent until then.
	/// </summary>
	public void runActions (int page) {
		if(jo != null)
			jo.CallStatic("runActions", page);
	}

	public static void moreGames () {
		if(jo != null)
			jo.CallStatic("moreGames");
	}

	public void myreferrer (string refe) {
		jo.CallStatic("myreferrer", refe);
	}
}
