using UnityEngine;

public class mute : MonoBehaviour
{
	public static bool isMuted = false;
	public Sprite muteTex;
	public Sprite unMuteTex;
	void Awake ()
	{
		
		// The flag is stored as bool text. When nothing is saved, "false" means sound on.
		isMuted = bool.Parse (PlayerPrefs.GetString (GameEnums.isMuted, "false"));
		SetMuteTexture();
		Debug.Log(message:"SetMuteTexture "+isMuted);
	}
	
	private void OnMouseDown()
	{
		isMuted = !isMuted;
		
		PlayerPrefs.SetString(GameEnums.isMuted,isMuted.ToString());
		
		SetMuteTexture();
	}
	
	/// <summary>
	/// Sets both audio managers as well, keeping them in step with isMuted on start and on every
	/// toggle.
	/// </summary>
	private void SetMuteTexture(){
        if (isMuted)
        {
            transform.GetComponent<SpriteRenderer>().sprite = muteTex;
           
		}else{
            transform.GetComponent<SpriteRenderer>().sprite = unMuteTex;
         
		}
		
		SoundManager.Instance.IsMute = isMuted;
		BGSoundManager.Instance.IsMute = isMuted;
	
	}
	
}
