using UnityEngine;

/// <summary>
/// Sound effects, the twin of BGSoundManager: each clip plays once.
/// </summary>
public class SoundManager : MonoBehaviour {

	private static SoundManager _instance;

	/// <summary>
	/// Uses the scene's instance or creates one, so this never returns null.
	/// </summary>
	public static SoundManager Instance {
		get{
			if(_instance == null){
				_instance = FindObjectOfType<SoundManager>();
			}

			if(_instance == null){
				GameObject gObj = new GameObject("SoundManager");
				_instance = gObj.AddComponent<SoundManager>();
			}
			return _instance;
		}
	}

	void Awake () {
		if(!audio)
		{
			gameObject.AddComponent<AudioSource>();
		}
		// Keeps the mute setting across scene loads.
		DontDestroyOnLoad(this);
	}

	public void PlayAudioClip(AudioClip audioClip)
	{
		audio.clip = audioClip;
		audio.loop = false;
		audio.Play ();
	}

	public bool IsMute{
		get{
			return audio.mute ;
		}
		set{
			audio.mute = value;
		}
	}
}
