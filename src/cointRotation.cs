/*
 * Spins a coin by 2 to 3 degrees each time its group calls CoinUpdate. While
 * PlyerMStright.magnetEnabled is on and the player has been found, it pulls the coin toward the
 * player from within 40 units at 200 units per second. The player is looked up 2 seconds after
 * Start.
 */
using UnityEngine;
using System.Collections;

public class cointRotation : MonoBehaviour {
	private float rotVal;
	public static bool magnetEnabled;
	Transform player;
	float range;
	Vector3 oldPos;
	int magDelay;
	public AudioClip ac;
	
	void Start () {
		StartCoroutine(wait("start"));
		// Each coin gets its own speed, so the coins do not spin in step.
		rotVal = UnityEngine.Random.Range(2f, 3f);
		oldPos = transform.localPosition;
	}
	public void CoinUpdate() {
		
		transform.Rotate(0, rotVal, 0); 
		
		
		if(PlyerMStright.magnetEnabled && player)
		{
			// Keeps the magnet icon 6 units above the player.
			SmoothFollowCs.mee.magnetIcon.transform.position = player.position +new Vector3(0,6,0);
			range = Vector3.Distance(player.position, transform.position);
			if (range < 40) {
				
				transform.position = Vector3.MoveTowards(transform.position,  new Vector3(player.position.x, player.position.y, player.position.z), Time.deltaTime * 200);
			}
		}
		
		
		
	}
	
	void OnEnabled() {
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.tag == "Player"){
			// Touching the player puts the coin back at the local position it had at Start.
			transform.localPosition = oldPos;
		}
	}
	IEnumerator wait(string str) {
		yield return new WaitForSeconds(2);
		if(str == "start"){
			player = SmoothFollowCs.mee.target.transform;
		}
		if(str == "resetPos"){
			print("restor coin Pos");
			transform.position = oldPos;
		}
		if(str == "magnetDelay"){
			print("magnetDisable");
		}
	}
}
