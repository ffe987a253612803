using UnityEngine;
using System.Threading.Tasks;
using Parse;

/// <summary>
/// Kept across loads from the first scene on: gives this install a player id, saved in PlayerPrefs,
/// and keeps this player's row of each level in the online "Scores" table.
/// </summary>
public class InitializeParseUser : MonoBehaviour {

	public static InitializeParseUser mee;

	string userId;

	void Awake () {
		mee = this;
		DontDestroyOnLoad(this);
		userId = PlayerPrefs.GetString("parseUserId", string.Empty);
		if(userId == string.Empty){
			userId = System.Guid.NewGuid().ToString();
			PlayerPrefs.SetString("parseUserId", userId);
		}
	}

	/// <summary>
	/// Sets the score of this player's row for the level, adding the row on the first save.
	/// </summary>
	public void saveUserDataToParse (string level, int score) {
		ParseObject.GetQuery("Scores").WhereEqualTo("userId", userId).WhereEqualTo("level", level).FindAsync().ContinueWith(t => {
			ParseObject row = null;
			foreach(ParseObject found in t.Result){
				row = found;
			}
			if(row == null){
				row = new ParseObject("Scores");
				row["userId"] = userId;
				row["level"] = level;
			}
			row["score"] = score;
			return row.SaveAsync();
		}, TaskContinuationOptions.ExecuteSynchronously);
	}
}
