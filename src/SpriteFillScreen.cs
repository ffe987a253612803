/*
 * Stretches the attached sprite once at start so that it covers the orthographic view of _Camera,
 * and skips this when there is no SpriteRenderer.
 */
using UnityEngine;

public class SpriteFillScreen : MonoBehaviour {


	public Camera _Camera;

	// Use this for initialization
	void Start () {
		ResizeSpriteToScreen ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ResizeSpriteToScreen(){
		SpriteRenderer sr = GetComponent<SpriteRenderer> ();
		if (sr == null)
			return;

		transform.localScale = new Vector3(1, 1,1);

		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y;

		float worldScreenHeight = _Camera.orthographicSize * 2.0f;
		// With orthographic size 5 on a screen 1280 wide and 800 high, the view is 10 units high
		// and 10/800*1280 = 16 units wide. A 2 by 2 sprite is then scaled by 8 and 5.
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		transform.localScale = new Vector3 (worldScreenWidth / width, worldScreenHeight / height, 
		                                    transform.localScale.z);

	}
}
