using UnityEngine;

/// <summary>
/// LoadingScene's script: loads the level named in levelName.
/// </summary>
public class Loading : MonoBehaviour {

	public static string levelName;

	void Start () {
		Application.LoadLevelAsync(levelName);
	}
}
