/*
 * Plays one looping background clip through a single AudioSource on a persistent object. Callers
 * reach it through Instance, which finds an existing manager in the scene or creates one, and then
 * switch clips, stop, mute or set the volume.
 */
using UnityEngine;

public class BGSoundManager : MonoBehaviour {

	private static BGSoundManager _instance;

	public static BGSoundManager Instance {
		get{
			if(_instance == null){
				_instance = FindObjectOfType<BGSoundManager>();
			}

			if(_instance == null){
				GameObject gObj = new GameObject("BGSoundManager");
				_instance = gObj.AddComponent<BGSoundManager>();
			}
			return _instance;
		}
	}

	#region Mono Functions
	void Awake () {
		if(!audio)
		{
			gameObject.AddComponent<AudioSource>();
		}
		DontDestroyOnLoad(this);
	}
	#endregion

	#region Public Functions

	public void PlayAudioClip(AudioClip audioClip)
	{
		if(audio.isPlaying)
		{
			audio.Stop ();
		}
		
		audio.clip = audioClip;
		audio.loop = true;
		audio.Play ();
	}
	
	public void StopPlaying(){
		if(audio.isPlaying)
		{
			audio.Stop ();
		}
	}

	/// <summary>
	/// Takes a percentage, so 50 becomes an AudioSource volume of 0.5.
	/// </summary>
	public void SetVolume(float percent){
		audio.volume = percent * 0.01f;
	}

	public bool IsMute{
		get{
			return audio.mute ;
		}
		set{
			audio.mute = value;
		}
	}

	#endregion
}
