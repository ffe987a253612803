/*
 * Repeatedly launches the object from its start position: each jump adds an up-and-sideways force,
 * then after delay seconds it is stopped, put back and launched again.
 */
using UnityEngine;
using System.Collections;

public class jumpingObject : MonoBehaviour {

	Vector3 startPos;
	public bool ToLeft;
	public int delay=4;

	// Use this for initialization
	void Start () {

		startPos = transform.position;
		fishJump ();
	}

	IEnumerator restore()
	{
		yield return new WaitForSeconds (delay);
		rigidbody.velocity=Vector3.zero;

		transform.position = startPos;

		fishJump ();
		
	}


	void fishJump()
	{

		if (!ToLeft) {
			rigidbody.AddForce (new Vector3 (1000, 2400, 0));
		} else {
			rigidbody.AddForce (new Vector3 (-1000, 2400, 0));
		}
		StartCoroutine (restore ());
	}

}
