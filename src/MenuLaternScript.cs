/*
 * Sets a lantern swaying. It first tilts the lantern 3 degrees about x toward a random side, then
 * loops it with iTween to 3 degrees on the other side and back.
 */
using UnityEngine;

public class MenuLaternScript : MonoBehaviour
{
		
	float RandomSign;
	
	// Use this for initialization
	void Start ()
	{
		RandomSign = Random.Range (0,2);
	if (RandomSign > 0.0f) {
			RandomSign = -1;
		} else {
			RandomSign = 1;
		}
		RandomSign = RandomSign * 3;
		transform.Rotate (new Vector3 (RandomSign, 0, 0));

		RandomSign *= -1;
		
		iTween.RotateTo (gameObject, iTween.Hash ("x", RandomSign, "time", 3f,
		                                          "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
	}
	
}
