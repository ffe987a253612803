/*
 * Animates the joints of one obstacle with iTween according to its type: a two-leaf door, a
 * swinging rock or a bridge door. Start sets the joints to their reset pose through
 * ResetGameObjectJoints, which other code can also call. A trigger entered by a collider named
 * MainPlayer or AJ then plays that type's action. Every animation reads jointObjects, so its
 * length must suit the type: two entries for a door and at least one for a rock.
 */
using UnityEngine;

public class DynamicObstacleScript : MonoBehaviour {

	public eOBSTACLETYPE mObstacleType;
	public GameObject[] jointObjects;
	float playerPos;
	bool isDoorOpen;

	float rockRotationAngle = 30f;

	/// <summary>
	/// These are local y heights for the bridge parts. A reset moves them to 0.24, and a trigger
	/// moves them to 0.165 over one second.
	/// </summary>
	float originalPos = 0.24f;
	float movePos = 0.165f;

	// Use this for initialization
	void Start () {
		ResetGameObjectJoints ();
	}

	void rotateDoorToWithSpeed(float angle,float time){
		GameObject doorObj = jointObjects [0];
		iTween.RotateTo (doorObj, iTween.Hash ("y", angle, "time", time, "easetype", iTween.EaseType.easeOutBounce));
		doorObj = jointObjects [1];
		// When the target is 0 the second leaf goes to 180 instead, so closing turns the leaves to
		// 0 and 180 degrees, while opening turns both to 90.
		if (angle == 0)
			angle = 180f;
		iTween.RotateTo (doorObj, iTween.Hash ("y", angle, "time", time, "easetype", iTween.EaseType.easeOutBounce));
	}

	void setRotationForRockObstacle(){
		int sign =  Random.Range(0,1);
		if (sign == 0)
			sign = -1;

		GameObject rockObj = jointObjects [0];
		float delayTime = Random.Range(0.75f, 1.5f);


		// The rock swings to -30 degrees on z and back in an endless ping-pong loop. Each leg
		// takes a random 0.75 to 1.5 seconds.
		iTween.RotateTo(rockObj, iTween.Hash("z",-rockRotationAngle,"time",delayTime,"looptype",
		                                     iTween.LoopType.pingPong,"easetype",iTween.EaseType.linear));
	}

	void BridgeDoorAnimation(float moveValue){
		for (int i = 0; i < jointObjects.Length; i++) {
			GameObject bridgeObj = jointObjects [i];
			iTween.MoveTo(bridgeObj,iTween.Hash("y",moveValue,"time",1.0f,"easetype",
			                                    iTween.EaseType.linear,"islocal",true));
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.name == "MainPlayer" || col.name == "AJ") {
			switch(mObstacleType){
			case eOBSTACLETYPE.Door:
				//Door code
				isDoorOpen = false;
				rotateDoorToWithSpeed(0,1);
				break;

			case eOBSTACLETYPE.Rotating_Rock:
				//Rock rotation code
				setRotationForRockObstacle();
				break;
			case eOBSTACLETYPE.Birdge_DoorShut:
				//Bridge door opening code
				BridgeDoorAnimation(movePos);
				break;

			default:
				break;
			}
		}
	}


	public void ResetGameObjectJoints(){
		switch (mObstacleType) {
		case eOBSTACLETYPE.Door:
			rotateDoorToWithSpeed(90,0.1f);
			break;
			
		case eOBSTACLETYPE.Rotating_Rock:
			setRotationForRockObstacle();
			break;
		case eOBSTACLETYPE.Birdge_DoorShut:
			BridgeDoorAnimation(originalPos);
			break;
		default:
			break;
		}
	}
}
