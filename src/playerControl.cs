/*
 * Pushes a hinged rigidbody sideways. In tilt mode each physics step adds a force from the
 * device's x acceleration, while the arrow keys or the on-screen Left and Right buttons add a
 * fixed push. The down arrow removes the hinge joint. OnGUI shows the raw acceleration and lets
 * the player switch between modes.
 */
using UnityEngine;

public class playerControl : MonoBehaviour {


	float turning;
	bool isTiltMode = true;


	float force = 60;
	float speed = 5;
	float clampBorderOffset =1;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate (){
		
		turning = Input.acceleration.x;
		
		if(isTiltMode){
			// Example: a tilt of 0.5 on x gives 0.5*60*2 = 60, the same as one arrow-key push.
			rigidbody.AddForce (new Vector3 (turning * force*2, 0, 0));
		}
		
		if(Input.GetKey(KeyCode.RightArrow)){
			MoveRope("Right");
		}
		
		if(Input.GetKey(KeyCode.LeftArrow)){
			MoveRope("Left");
		}
		
		if(Input.GetKey(KeyCode.DownArrow)){
			Destroy(gameObject.hingeJoint);
		}
		
	}
	
	void MoveRope(string str)
	{
		if (str == "Left"){ 
			rigidbody.AddForce (new Vector3 (-force, 0, 0));
		}
		if (str == "Right"){ 
			rigidbody.AddForce (new Vector3 (force, 0, 0));
		}
	}
	
	void OnTriggerEnter(Collider colid){
		if(colid.tag == ""){
			
		}	
	}
	
	void OnGUI(){
		
		string AccX;
		AccX = Input.acceleration.x.ToString();
		GUI.Label(new Rect(0, 0, 100, 100), "AccX: " + AccX);
		
		if(isTiltMode){
			if(GUI.Button (new Rect(0, 0, 100, 50), "ButtonsMode")){
				isTiltMode = false;
			}
		}
		else {
			if(GUI.Button (new Rect(100, 0, 100, 50), "TiltMode")){
				isTiltMode = true;
			}
			// RepeatButton stays true while it is held, so the push repeats on each OnGUI call,
			// which can happen several times a frame.
			if(GUI.RepeatButton(new Rect(Screen.width - 100, Screen.height - 100, 100, 50), "Right")){
				MoveRope("Right");
			}
			if(GUI.RepeatButton(new Rect(0, Screen.height - 100, 100, 50), "Left")){
				MoveRope("Left");
			}
		}
		
	}
	
		
	/// <summary>
	/// Keeps the body inside the camera's horizontal view minus clampBorderOffset, snapping its
	/// position back to the nearer edge.
	/// </summary>
	void ClampObjectIntoView (Rigidbody rig){
		
		Vector3 tempPos = rig.position;
		float boundPosLeft = Camera.main.ViewportToWorldPoint(new Vector3 (0, 0, rig.position.z - Camera.main.transform.position.z)).x;
		float boundPosRight = Camera.main.ViewportToWorldPoint(new Vector3 (1, 0, rig.position.z - Camera.main.transform.position.z)).x;
		
		if (tempPos.x < boundPosLeft + clampBorderOffset) {
			rig.velocity = new Vector3(0, rig.position.y,  rig.position.z);
			rig.position = new Vector3(boundPosLeft + clampBorderOffset, rig.position.y, rig.position.z);
		} 
		else if(tempPos.x > boundPosRight - clampBorderOffset) {
			rig.velocity = new Vector3(0, rig.position.y,  rig.position.z);
			rig.position = new Vector3(boundPosRight - clampBorderOffset, rig.position.y, rig.position.z);
		}
		
	}
	
	
}
