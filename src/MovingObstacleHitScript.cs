/*
 * Passes trigger hits from colliders tagged MainPlayer or Player to the parent's MovingObstacle,
 * and sets the Animator's Idle flag to switch between running and idle.
 */
using UnityEngine;

public class MovingObstacleHitScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider _col)
	{
		if(_col.tag == "MainPlayer" || _col.tag == "Player") {
			Debug.Log ("****** PLAYER MOVING OBSTACLE HIT ********");
			// This needs a parent object that carries a MovingObstacle component.
			transform.parent.GetComponent<MovingObstacle>().OnHittingPlayer();
		}
	}
	
	
	public void runAnimation() {
		Animator anim = GetComponent<Animator>();
		anim.SetBool("Idle", false);
	}
	
	public void IdleAnimation() {
		Animator anim = GetComponent<Animator>();
		anim.SetBool("Idle", true);
	}
}
