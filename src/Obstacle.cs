/*
 * Recycles an obstacle ahead of the runner on an endless track. A one-second coroutine fetches the
 * player from LoopTrackCs, and from then on Update jumps the obstacle into a random lane farther
 * ahead once the player has gone 100 units past it. OnTriggerStay pushes it forward each physics
 * step while it overlaps another obstacle or wood.
 */
using UnityEngine;
using System.Collections;

public class Obstacle : MonoBehaviour
{
	
	void Start ()
	{	StartCoroutine(wait());
	}
	
	
	Transform player;
	float PlayerZpos;
	int RandomX;
	float RandomZ;
	
		/// <summary>
		/// Lane x positions; Random.Range(0, 3) excludes its int maximum, so indices 0 to 2 are
		/// picked.
		/// </summary>
		int[] coinPos = {10,0,-10 };
		void Update ()
		{
				if (player) {
						// With the player at z 1200 the threshold is 1100, and the new z
						// falls between 1600 and 2100.
						PlayerZpos = player.transform.position.z - 100;
						if (PlayerZpos > transform.position.z) {
								RandomX = Random.Range (0, 3);
								RandomZ = Random.Range (500, 1000);
								transform.position = new Vector3 (coinPos [RandomX], transform.position.y, PlayerZpos + RandomZ);
						}
				}

		}
	
	
	void OnTriggerStay (Collider cols)
	{
		
		if (cols.tag == "Obstacle") {
			transform.position = transform.position + new Vector3 (0, 0, 30);
		}
		
		if (cols.tag == "Wood") {
			transform.position = transform.position + new Vector3 (0, 0, 40);
		}
		
	}

		
		IEnumerator wait(){
				yield return new WaitForSeconds(1);
				player=LoopTrackCs.looptrackCs.Player;
		}
}
