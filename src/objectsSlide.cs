/*
 * Drags targetObj horizontally with mouse or touch swipes, keeping its x between about -4.2 and
 * 0.6.
 */
using UnityEngine;

public class objectsSlide : MonoBehaviour {

	private Vector2 pos1;
	private Vector2 pos2;
	private float diff;
	public GameObject targetObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (gameObject.activeInHierarchy) {
						if (Input.GetMouseButtonDown (0)) {
								pos1 = Input.mousePosition;
						}

						if (Input.GetMouseButton (0)) {
								pos2 = Input.mousePosition;
								// diff is the swipe distance from the press point, positive when
								// dragging left; it keeps its value after release.
								diff = pos1.x - pos2.x;
						}
						if (targetObj.transform.position.x > -4.2f) {
								if (targetObj.transform.position.x < 0.6f) {
										// Moves by diff/200 scaled by 2*deltaTime each frame: a
										// diff of 200 at 60 fps shifts x by about 0.033 left per
										// frame, and this continues for as long as diff stays set.
										targetObj.transform.position = Vector3.Lerp (targetObj.transform.position, targetObj.transform.position + new Vector3 (-diff / 200, 0,0), 2 * Time.deltaTime);
								}
						} 
						// Clamps to just inside the limits so the range check above passes again
						// on the next frame.
						if(targetObj.transform.position.x < -4.2f){
							targetObj.transform.position = new Vector3 (-4.199f, targetObj.transform.position.y,targetObj.transform.position.z);
						}
						else if(targetObj.transform.position.x > 0.6f){
							targetObj.transform.position = new Vector3 (0.599f, targetObj.transform.position.y,targetObj.transform.position.z);
						}
		
						
						if(Input.GetMouseButtonUp(0))
						{
							pos2 = Input.mousePosition;
							diff = pos1.x - pos2.x;
						}
		}
	}
}
