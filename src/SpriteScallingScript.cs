/*
 * In Awake, multiplies the local scale of each listed object, axis by axis, by the ratio of the
 * reference size to the screen size.
 */
using UnityEngine;

public class SpriteScallingScript : MonoBehaviour {

	public GameObject[] spriteToBeScalled;
	Vector3 scale;

	public float defaultWidth = 800;
	public float defaultHeight = 1280;
	// Use this for initialization
	void Awake () {
		// On a 400 by 640 screen, the defaults give factors of 2 and 2. On a 1600 by 2560 screen,
		// they give 0.5 and 0.5.
		scale=new Vector3(defaultWidth/Screen.width,defaultHeight/Screen.height,1);
		updateScaleValue ();
	}

	void updateScaleValue(){
		for(int i=0;i<spriteToBeScalled.Length;i++){
			GameObject currentObj = spriteToBeScalled[i];
			Debug.Log("Scale -- "+ scale);
			currentObj.transform.localScale = Vector3.Scale(currentObj.transform.localScale,scale);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
