using UnityEngine;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;

/// <summary>
/// Shows the ten best scores of a level in scoreTxt, one "rank. score" a line.
/// </summary>
public class parseScoreLoaderScript : MonoBehaviour {

	public static parseScoreLoaderScript obj;

	public TextMesh scoreTxt;

	Task<IEnumerable<ParseObject>> query;

	void Awake () {
		obj = this;
	}

	public void getAllScoresFromParse (int level) {
		query = ParseObject.GetQuery("Scores").WhereEqualTo("level", "level" + level).OrderByDescending("score").Limit(10).FindAsync();
	}

	/// <summary>
	/// Rows are shown here, on the main thread, once the query has finished.
	/// </summary>
	void Update () {
		if(query == null || !query.IsCompleted)
			return;
		string str = string.Empty;
		int rank = 0;
		foreach(ParseObject row in query.Result){
			rank++;
			str += rank + ". " + row["score"] + "\n";
		}
		scoreTxt.text = str;
		query = null;
	}
}
