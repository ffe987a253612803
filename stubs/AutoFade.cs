// Replacement for the AutoFade script: LoadLevel fades out, loads the level and fades in, one fade at a time (nothing is drawn).
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	static AutoFade mee;
	string level;
	float fadeIn, clock;
	bool loaded;

	/// <summary>Ignored while a fade runs. The level loads fadeOutTime seconds after the call.</summary>
	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		if (mee)
			return;
		GameObject go = new GameObject("AutoFade");
		DontDestroyOnLoad(go);
		mee = go.AddComponent<AutoFade>();
		mee.level = levelName;
		mee.clock = fadeOutTime;
		mee.fadeIn = fadeInTime;
	}

	void Update()
	{
		if ((clock -= Time.deltaTime) > 0)
			return;
		if (loaded)
			Destroy(gameObject);
		else
		{
			loaded = true;
			clock = fadeIn;
			Application.LoadLevel(level);
		}
	}
}
