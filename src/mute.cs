using UnityEngine;

public class mute : MonoBehaviour
{
	public static bool mute1 = false;
	public Sprite muteTex;
	public Sprite unMuteTex;
	void Awake ()
	{
		
		// The flag is stored as bool text. When nothing is saved, "false" means sound on.
		mute1 = bool.Parse (PlayerPrefs.GetString (GameEnums.isMuted, "false"));
		SetMuteTexture();
		Debug.Log(message:"SetMuteTexture "+mute1);
	}
	
	private void OnMouseDown()
	{
		mute1 = !mute1;
		
		PlayerPrefs.SetString(GameEnums.isMuted,mute1.ToString());
		
		SetMuteTexture();
	}
	
	/// <summary>
	/// Sets both audio managers as well, keeping them in step with mute1 on start and on every
	/// toggle.
	/// </summary>
	private void SetMuteTexture(){
        if (mute1)
        {
            transform.GetComponent<SpriteRenderer>().sprite = muteTex;
           
		}else{
            transform.GetComponent<SpriteRenderer>().sprite = unMuteTex;
         
		}
		
		SoundManager.Instance.IsMute = mute1;
		BGSoundManager.Instance.IsMute = mute1;
	
	}
	
}
