using UnityEngine;

/// <summary>
/// The missions: each asks for a number of one kind of power-up (an index into powerUps) or, with
/// index 5, for a word spelt letter by letter (LoopTrackCs places the letters). The popup shows the
/// current mission; nextMission moves on and saves it.
/// </summary>
public class missionsScript : MonoBehaviour
{
	public static missionsScript mee;
	public static bool missionsEnabled;
	public static bool missionPopShowing;
	public static int missionNumber = 1;
	/// <summary>What mission N asks for, at N - 1.</summary>
	public static int[] powerUpIndexes = {
		0, 1, 5, 2, 0, 1, 5, 2, 0, 1, 5, 2, 0, 1, 5, 2, 0, 1, 5, 2,
		0, 1, 5, 2, 0, 1, 5, 2, 0, 1, 5, 2, 0, 1, 5, 2, 0, 1, 5, 2 };
	/// <summary>How many of it mission N asks for, at N - 1 (a word asks for its letters).</summary>
	int[] missionCounts = {
		2, 2, 0, 2, 3, 3, 0, 3, 4, 4, 0, 4, 5, 5, 0, 5, 6, 6, 0, 6,
		7, 7, 0, 7, 8, 8, 0, 8, 9, 9, 0, 9, 10, 10, 0, 10, 12, 12, 0, 12 };
	string[] powerUpNames = { "magnets", "boosters", "keys" };
	/// <summary>The word of mission N, at N.</summary>
	public string[] collectWordsArray = {
		"", "", "", "RUN", "", "", "", "JUMP", "", "", "", "COIN", "", "", "", "FAST", "", "", "", "ROLL", "",
		"", "", "DASH", "", "", "", "RACE", "", "", "", "MAGNET", "", "", "", "BOOST", "", "", "", "WINNER", "" };

	public GameObject[] powerUps;
	public GameObject[] powerUps_NoMissions;
	public TextMesh wordTxt;
	public GameObject missionPop;
	public TextMesh missionTxt;
	/// <summary>Seconds the popup stays in the run; 0 keeps it until closed (the missions page).</summary>
	public float popTime;

	int collected;

	void Awake()
	{
		mee = this;
		missionPopShowing = false;
		missionNumber = PlayerPrefs.GetInt(GameEnums.missionsUnlocked, 1);
	}

	void Start()
	{
		closeMissionPop(!missionsEnabled);
		if (missionsEnabled && popTime > 0) Invoke("hidePop", popTime);
	}

	public int getCurrentMissionCount()
	{
		return missionCounts[missionNumber - 1];
	}

	/// <summary>A picked-up power-up leaves the track; one of the current mission's kind counts.</summary>
	public void powerUpTaken(GameObject g)
	{
		int kind = System.Array.IndexOf(powerUps, g);
		if (kind < 0 && System.Array.IndexOf(powerUps_NoMissions, g) < 0) return;
		g.transform.position = new Vector3(0, -1000, 0);
		if (missionsEnabled && kind == powerUpIndexes[missionNumber - 1] && ++collected >= getCurrentMissionCount())
			nextMission();
	}

	/// <summary>Moves on to the next mission (the last one stays), saves it and shows it.</summary>
	public void nextMission()
	{
		if (missionNumber < powerUpIndexes.Length) missionNumber++;
		PlayerPrefs.SetInt(GameEnums.missionsUnlocked, missionNumber);
		collected = 0;
		closeMissionPop(false);
		if (popTime > 0) Invoke("hidePop", popTime);
	}

	/// <summary>Hides the popup, or with false shows it with the current mission.</summary>
	public void closeMissionPop(bool close)
	{
		int i = missionNumber - 1;
		missionTxt.text = "Mission " + missionNumber + ": " + (powerUpIndexes[i] == 5
			? "spell " + collectWordsArray[missionNumber] : "collect " + missionCounts[i] + " " + powerUpNames[powerUpIndexes[i]]);
		missionPopShowing = !close;
		missionPop.SetActive(!close);
	}

	void hidePop() { closeMissionPop(true); }
}
