/// <summary>
/// PlayerPrefs keys.
/// </summary>
public class GameEnums {
	public const string isMuted = "isMuted";
	public const string Distance = "Distance";
	public const string Coins = "Coins";
	public const string Keys = "Keys";
	/// <summary>
	/// missionsScript reads this in Awake, with 1 when unset, and rewrites it on each nextMission,
	/// so a changed value loses saved progress.
	/// </summary>
	public const string missionsUnlocked = "missionsUnlocked";
	public const string TotalUnlockedChars = "TotalUnlockedChars";
	public const string charsLockStatus = "charsLockStatus";
	public const string IsAppStart = "IsAppStart";
}
