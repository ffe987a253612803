/*
 * Drives an opponent runner across three lanes. Update casts a short ray for ground, checks for a
 * fall, sets forward velocity and eases the model's x toward the current lane's x in
 * positionArray. The turn, jump and roll overrides change the lane index, apply forces and set
 * animator flags, and coroutines clear those flags later. Fall stops running; in multiplayer
 * during play it calls Restart2, which respawns the runner near the last start point or drops it
 * below the track. Trigger and collision handlers detect obstacles and start points, and switch
 * SmoothFollowCs camera modes.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using Parse;

public class Opponent : BasePlayerForMulti
{

		int safeTheme = 18;
		

		private float force = 1000.0f;

		public GameObject Coineffect;

		private int tapDistance;
		public float speed = 1.0f;
	
		private Vector3 axis = Vector3.up;
		public float rotationSpeed = 10;

		// declare variables
		public AudioClip fallClip;
		public AudioClip coinClip;
		public AudioClip jumpClip;
		public AudioClip runClip;
		public AudioClip slideClip;
		public AudioClip loopcoinClip;
		public AudioClip magnetClip;

		public float[] myPlayerPos;		
		float minimumDrag = 20f;
		private GameObject testCoin;
		public GameObject opponentArrow;
		public Transform center;
	
		int turnRight = 0;
		int turnLeft = 0;
	
		float spee = 1.0f;
	
	public GameObject L;
		public GameObject R;
		public bool isGround = false;
		private Ray ray ;
	
		LoopTrackCs lt;
		public float PlayerVelocity;
	
		bool feltDown ;
		
		
		public ParticleEmitter waterPartcls;
	
		private float XX;
		private float YY;
		private float tempx, tempy;
		private bool canPlayerMove;
	
	
		
		Vector3 fallPos;
		
		
		public static float inputNumber;

		float RotationValue;
	
		public static bool runningfirst ;
	
		bool activeInput ;
	
		Vector2 currentPos ;

	
		bool InAir ;
		float groundHeight;
		Vector3 groundPos ;
		public bool inputJump ;

		float tempBoosterSpeed;

	/// <summary>
	/// Static, so one booster state is shared by every Opponent; while set, jumps, rolls, the turn
	/// hop and obstacle falls are all skipped.
	/// </summary>
	public static bool boosterEnabled ;

		/// <summary>
		/// Filled by startPoint triggers: the trigger's position, the model's position at that
		/// moment, and the lane derived from the trigger's x.
		/// </summary>
		Vector3 playerRestore;
	Vector3 playerRestore2;

		int restoreIndex;

		bool playlooptrack ;

		public static bool magnetEnabled;
		public float playerY;
		private float currentCoinsYPos;
		private float currentPlayerSpeed;

		private Vector3 tempVec;

		private float maxJumpHeight = 10.0f;
		private float jumpSpeed = 7.0f;
		private float fallSpeed = 12.0f;

		public static bool gototry = false;
		
		/// <summary>
		/// Starts in the centre lane. In multiplayer it takes LoopTrackCs's speed and starts with
		/// StopRun set, so it stays still until StopRun is cleared; in single player the speed is
		/// 60.
		/// </summary>
		void Start ()
		{
		currentIndex = 1;
		printMy.printMyResult ("**change Player StartIndex to " + currentIndex);
		if (boosterRocket) {
				boosterRocket.SetActive(false);
		}

				if (!MenuPage.isSinglePlayer) {
						PlayerVelocity = LoopTrackCs.looptrackCs.characterSpeed;
				} else {
						PlayerVelocity = 60f;
				}

				if (!MenuPage.isSinglePlayer) {
						StopRun = true;
				}

				// Each entry keeps the model's starting y and z, but velocityCode reads only x.
				positionArray = new Vector3[]{
			new Vector3 (myPlayerPos [0], myplayer.transform.position.y, myplayer.transform.position.z),	// left most lane
			new Vector3 (myPlayerPos [1], myplayer.transform.position.y, myplayer.transform.position.z),	// center lane
			new Vector3 (myPlayerPos [2], myplayer.transform.position.y, myplayer.transform.position.z)	// right most lane
				};

				tapDistance = Screen.width / 20;
		
				minimumDrag = Screen.width / 30;

		
				waterPartcls = LoopTrackCs.looptrackCs.waterDrops;
		
				feltDown = false;

				testCoin = GameObject.FindGameObjectWithTag ("Coin");

				
				opponentArrow.SetActive(false);
		}
	
		void Update ()
		{
		
				if (!StopRun) {
						// Cleared each frame so that rayGround, which only sets it on a hit, must
						// confirm ground again before groundCode reads it.
						isGround = false;
			
						rayGround ();
						
						groundCode ();
						velocityCode ();
			
				}
		
		}




		bool moveIt=true;
		/// <summary>
		/// Keeps vertical velocity and forces z to PlayerVelocity. The lane lerp moves 5 times
		/// deltaTime of the remaining gap; at 60 fps that is about 0.083, so a 10-unit gap closes
		/// by about 0.83 in the first frame.
		/// </summary>
		void velocityCode ()
		{
			if (rigidbody) {
					rigidbody.velocity = new Vector3 (0, rigidbody.velocity.y, PlayerVelocity);
			}
				if(moveIt)
				myplayer.transform.position = Vector3.Lerp (myplayer.transform.position, new Vector3 (positionArray [currentIndex].x, myplayer.transform.position.y, myplayer.transform.position.z), 5 * Time.deltaTime);
		}
		
		void rayGround ()
		{
			RaycastHit hit;
			// The ray starts at the model but points along this object's down axis, up to 4 units;
			// hitting anything not tagged Ground counts as airborne.
			if (Physics.Raycast (myplayer.transform.position, -transform.up, out hit, 4)) {
				Debug.DrawRay (myplayer.transform.position, -transform.up, Color.red);
				if(hit.collider.tag == "Ground") {
						isGround = true;
				}else {
					isGround=false;
				}
			}		
		}
		
		void groundCode ()
		{
			if (!isGround) {
					// Below y -6 with no ground underneath counts as a fall. FallDown is started
					// once a fall; Restart2 allows the next one.
					if (transform.position.y < -6f && !feltDown) {
						StartCoroutine (FallDown());
						fallPos = myplayer.transform.position - new Vector3 (0, 2, 0);
						feltDown = true;
				}
			}
		}

		IEnumerator FallDown(){
				
				yield return new WaitForSeconds(0.1f);
				Fall();
		}


		/// <summary>
		/// The index is clamped to 0..2, so turning right in lane 2 keeps it in lane 2 but still
		/// gives the hop and the 15-degree yaw. turnStraight clears the yaw 0.4 s later.
		/// </summary>
		public override void RightTurn ()
		{
				if (isGround) {
						if (!boosterEnabled) {
								rigidbody.AddForce (Vector3.up * 10000);
						}
				}


				currentIndex++;
		
		if (currentIndex <= 0) {
			currentIndex = 0;
		}
				if (currentIndex >= 2) {
						currentIndex = 2;
				}

		RotationValue = 15;
		myplayer.transform.Rotate (0, RotationValue, 0);

		StartCoroutine(turnStraight(0.4f));
		
}

		public override void LeftTurn ()
		{
				if (isGround) {
						if (!boosterEnabled) {
								rigidbody.AddForce (Vector3.up * 10000);
						}
				}
				currentIndex--;

		if (currentIndex <= 0) {
			currentIndex = 0;
		}
				if (currentIndex >= 2) {
						currentIndex = 2;
				}

		RotationValue = -15;
		myplayer.transform.Rotate (0, RotationValue, 0);

		StartCoroutine(turnStraight(0.4f));
		
		}
		
		/// <summary>
		/// Only works on the ground without the booster; the Jump flag is set only while running,
		/// and comeDown clears all pose flags 0.6 s later.
		/// </summary>
		public override void Jump ()
		{
		if (isGround) {
				if(!boosterEnabled){
						rigidbody.AddForce (Vector3.up * 32000);
						if(!StopRun) anim.SetBool ("Jump", true);
						StartCoroutine (comeDown (0.6f));
				}
			
				}
		}
		
		/// <summary>
		/// In the air it pushes down hard; on the ground it holds Roll for 0.8 s, and during that
		/// time SlideObstacle triggers do not cause a fall.
		/// </summary>
		public override void Roll ()
		{
				if (!boosterEnabled) {
						if (!isGround) {
								rigidbody.AddForce (Vector3.down * 30000);
						} else {
								anim.SetBool ("Roll", true);
								StartCoroutine (SlideDown (0.8f));
						}
				}
		}

		
		/// <summary>
		/// StopRun halts Update's movement. In single player nothing further happens here; in
		/// multiplayer Restart2 runs only while the game state is Playing.
		/// </summary>
		public void Fall ()
		{
			
				StopRun = true;

				if (rigidbody && anim) {
						rigidbody.AddForce (0f, 0f, -30000f);
						anim.SetBool ("Dead", true);

						anim.SetBool ("Jump", false);
						anim.SetBool ("LeftTurn", false);
						anim.SetBool ("RightTurn", false);
						anim.SetBool ("Roll", false);
						anim.SetBool ("Idle", false);

						rigidbody.velocity = new Vector3 (0, 0, 0);
				}
				
				if (MenuPage.isSinglePlayer) {
						

				} else if (MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing) {
						Restart2 ();
				}

		}
		
		/// <summary>
		/// Clearing feltDown rearms fall detection. Within 200 units of the hero, the body goes to
		/// the last start point at y 1 and the lane and model x are restored. Farther away, the
		/// body drops to y -10, below the -6 fall line, so unless ground is found there the next
		/// frames fall and restart again until the distance check passes.
		/// </summary>
		public void Restart2 ()
		{
				feltDown = false;
		
				if (Vector3.Distance (transform.position, LoopTrackCs.MyHeroTransform.position) < 200) {
						print("revertall"+StopRun);

						StopRun = false;
						if(rigidbody)
						transform.rigidbody.useGravity = true;
						Vector3 temp = new Vector3 ();
						temp.x = playerRestore.x;
						temp.y = 1;
						temp.z = playerRestore.z;
						transform.position = temp;
						currentIndex = restoreIndex;
						temp.x = playerRestore2.x;
						temp.y = myplayer.transform.position.y;
						temp.z = myplayer.transform.position.z;
						myplayer.transform.position = temp;
						anim.SetBool ("Jump", false);
						anim.SetBool ("LeftTurn", false);
						anim.SetBool ("RightTurn", false);
						anim.SetBool ("Roll", false);
						anim.SetBool ("Dead", false);
						if (rigidbody) {
								rigidbody.useGravity = true;
						}
				} else {
						StopRun = false;
						if(rigidbody)
						transform.rigidbody.useGravity = true;

						anim.SetBool ("Jump", false);
						anim.SetBool ("LeftTurn", false);
						anim.SetBool ("RightTurn", false);
						anim.SetBool ("Roll", false);
						anim.SetBool ("Dead", false);
						Vector3 temp = new Vector3 ();
						temp.x = transform.position.x;
						temp.y = -10;
						temp.z = transform.position.z;
						transform.position = temp;
						
				} 
		}
		
		
		IEnumerator SlideDown (float time)
		{
				yield return new WaitForSeconds (time);
				anim.SetBool ("Roll", false);
		}
		
		IEnumerator comeDown (float delay)
		{
				yield return new WaitForSeconds (delay);
				if (!StopRun) {
						anim.SetBool ("Jump", false);
						anim.SetBool ("LeftTurn", false);
						anim.SetBool ("RightTurn", false);
						anim.SetBool ("Roll", false);
						anim.SetBool ("Dead", false);
						
				}
		}


		IEnumerator turnStraight (float delay)
		{
			yield return new WaitForSeconds (delay);
			if (!StopRun) {
		
					myplayer.transform.localRotation = new Quaternion (0, 0, 0, myplayer.transform.localRotation.w);

			}
		}
		
		IEnumerator stoploopsound ()
		{
				yield return new WaitForSeconds(0.2f);
				playlooptrack = false;
		}
		
	
		void OnTriggerEnter (Collider col)
		{
				if (col.tag == "Obstacle") {
						if (!MenuPage.isSinglePlayer) {
								if (!boosterEnabled) {
										Fall ();
										print ("Hit with Obstacle in opponent Script");

								}
						}

			
				}
		
				if (col.gameObject.name == "camNormalTrigger") {
						StartCoroutine (getCameraDown ());
				}
				
				
				if (col.tag == "Ramp") {
						SmoothFollowCs.mee.runOnGround = false;
						playerY = myplayer.transform.position.y;
				}

		if (col.tag == "SlideObstacle" && MenuPage.isSinglePlayer == false) {
				if(anim.GetBool("Roll") == false) {
						Fall();
				}
		}
	
		// The lane comes from the trigger's x. For example, x 2.5 gives 2, x 0.3 gives 1 and x -4
		// gives 0; an x of exactly 1 or -1 leaves the previous index unchanged.
		if (col.tag == "startPoint") {
				playerRestore = col.transform.position;
				playerRestore2 = myplayer.transform.position;
				if (col.transform.position.x > 1) {
						restoreIndex = 2;
				} else if (col.transform.position.x < 1 && col.transform.position.x > -1) {
						restoreIndex = 1;
				} else if (col.transform.position.x < -1) {
						restoreIndex = 0;
				}
		}
		

		
		}

		IEnumerator magnetDelay ()
		{
				yield return new WaitForSeconds (15f);
				magnetEnabled = false;
				SmoothFollowCs.mee.magnetIcon.transform.position = Vector3.zero;
		}
	
	/// <summary>
	/// Reacts by object name: the water road pieces return the camera to ground mode, ramp leaves
	/// both modes off, and ramp2 turns on the balls mode; both ramps record the model's y.
	/// </summary>
	void OnCollisionEnter (Collision cols)
	{
			if(cols.gameObject.name == "Box005" && !boosterEnabled) {
					Fall ();
			}
			
			if (cols.gameObject.tag == "MainPlayer") {
					print ("Ignore Collision coz its player");
			}
			if (cols.gameObject.name == "waterroad" || cols.gameObject.name == "waterroad_small" || cols.gameObject.name == "waterroad_wood" || cols.gameObject.name == "waterroad4") {
					SmoothFollowCs.mee.runOnGround = true;
					SmoothFollowCs.mee.runOnballs = false;
			}
			
			if (cols.gameObject.name == "ramp") {
					SmoothFollowCs.mee.runOnGround = false;
					SmoothFollowCs.mee.runOnballs = false;
					playerY = myplayer.transform.position.y;
			}
			
			if (cols.gameObject.name == "ramp2") {
					SmoothFollowCs.mee.runOnGround = false;
					SmoothFollowCs.mee.runOnballs = true;
					playerY = myplayer.transform.position.y;
			}
			
	}

		IEnumerator getCameraDown ()
		{
				yield return new WaitForSeconds (1.5f);
				SmoothFollowCs.mee.runOnGround = true;				
		}
		
		/// <summary>
		/// After 10 s it ends the booster: gravity and the Fly flag are reset, speed ends up at
		/// currentPlayerSpeed, and the camera returns to ground mode one second later.
		/// </summary>
		IEnumerator removeBooster ()
		{
				yield return new WaitForSeconds (10f);
			
				PlayerVelocity = tempBoosterSpeed;
				boosterEnabled = false; 
				rigidbody.useGravity = true;
				anim.SetBool ("Fly", false);
				
				PlayerVelocity = currentPlayerSpeed;
			
				StartCoroutine (changeCamAngle ("cam1"));

		}
		
		/// <summary>
		/// Only "cam1" and "cam2" do anything; any other string changes nothing.
		/// </summary>
		IEnumerator changeCamAngle (string str)
		{
				yield return new WaitForSeconds (1f);
				if (str == "cam1") {
						SmoothFollowCs.mee.runOnGround = true;
				} else if (str == "cam2") {
						SmoothFollowCs.mee.runOnGround = false;
				}
		}
}
