/*
 * Tapping this object's collider opens the more-games action from gameConfigs.
 */
using UnityEngine;

public class moregamesBtn : MonoBehaviour 
{
	GameObject count;
	GUIText countext;

	public moregamesBtn(){}
	
	GUITexture notification;
	// Use this for initialization
	void Start () 
	{
	}
	void OnMouseDown()
	{
		gameConfigs.moreGames();
		
	}
	
	
}
