using UnityEngine;

/// <summary>
/// The local runner (Opponent is its twin on the other devices). Swipes and arrow keys turn it
/// between the lanes, jump and roll it, and in multiplayer each move is told to the others. It
/// picks up coins, magnets, boosters and letters. In single player an obstacle or a fall ends the
/// run with the game-over screen; in a race it runs again from the last start point.
/// </summary>
public class PlyerMStright : BasePlayerForMulti
{
	public static PlyerMStright playerStraight;
	/// <summary>Set by runAnimation when the entry camera is done; the run and input wait for it.</summary>
	public static bool IsStarted;
	public static bool boosterEnabled;
	public static bool magnetEnabled;

	public GameObject playerArrow;

	float minimumDrag = 20f;
	Vector2 pressPos;
	bool swiped;
	float speedBeforeBooster;

	/// <summary>The prefab carries it disabled; LoopTrackCs enables the local player's.</summary>
	void OnEnable()
	{
		playerStraight = this;
		IsStarted = boosterEnabled = magnetEnabled = false;
	}

	void Start()
	{
		// In a race LoopTrackCs has set the lane; a single run starts in the centre.
		if (MenuPage.isSinglePlayer) currentIndex = 1;
		setLanes();
		minimumDrag = Screen.width / 30;
		playerArrow.SetActive(false);
	}

	void Update()
	{
		if (StopRun || !IsStarted) return;
		if (!Gui_PlayArea.gamePause) readInput();
		runStep();
	}

	/// <summary>A drag longer than minimumDrag is a swipe, its longer side deciding the move.</summary>
	void readInput()
	{
		Vector2 m = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButtonDown(0))
		{
			pressPos = m;
			swiped = false;
		}
		else if ((Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) && !swiped && (m - pressPos).magnitude > minimumDrag)
		{
			swiped = true;
			Vector2 d = m - pressPos;
			if (Mathf.Abs(d.x) > Mathf.Abs(d.y)) move(d.x > 0 ? "R" : "L");
			else move(d.y > 0 ? "J" : "D");
		}
		if (Input.GetKeyDown(KeyCode.RightArrow)) move("R");
		if (Input.GetKeyDown(KeyCode.LeftArrow)) move("L");
		if (Input.GetKeyDown(KeyCode.UpArrow)) move("J");
		if (Input.GetKeyDown(KeyCode.DownArrow)) move("D");
	}

	/// <summary>R, L, J or D; told to the others as "move_" + it.</summary>
	void move(string m)
	{
		if (m == "R") RightTurn();
		else if (m == "L") LeftTurn();
		else if (m == "J") Jump();
		else Roll();
		if (!MenuPage.isSinglePlayer) MironoMultiManager.mee.tellToAll("move_" + m);
	}

	public void idleAnimation() { anim.SetBool("Idle", true); }

	public void runAnimation()
	{
		anim.SetBool("Idle", false);
		IsStarted = true;
	}

	public void Fall()
	{
		if (StopRun) return;
		die();
		if (MenuPage.isSinglePlayer)
			Invoke("gameOver", 1f);
		else if (MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing)
			respawn();
	}

	protected override void fell() { Fall(); }

	void gameOver() { Gui_PlayArea.gui.levelFailPage.SetActive(true); }

	// Trigger messages reach disabled scripts too, so the opponents' copies keep out.
	void OnTriggerEnter(Collider c)
	{
		if (!enabled || StopRun) return;
		touch(c);
		if (c.tag == "Coin")
		{
			Gui_PlayArea.gui.Coins++;
			c.gameObject.SetActive(false);
		}
		if (c.tag == "Letter") LoopTrackCs.looptrackCs.NewCheck();
		if (c.tag == "Magnet")
		{
			magnetEnabled = true;
			CancelInvoke("magnetOff");
			Invoke("magnetOff", 15f);
		}
		if (c.tag == "Booster" && !boosterEnabled) boost();
		if (missionsScript.mee) missionsScript.mee.powerUpTaken(c.gameObject);
	}

	void OnCollisionEnter(Collision c)
	{
		if (enabled && c.gameObject.name == "Box005" && !boosterEnabled) Fall();
	}

	void magnetOff()
	{
		magnetEnabled = false;
		SmoothFollowCs.mee.magnetIcon.transform.position = Vector3.zero;
	}

	/// <summary>10 s of flight 10 units up at 1.5 times the speed, with the rocket shown.</summary>
	void boost()
	{
		boosterEnabled = flying = true;
		speedBeforeBooster = PlayerVelocity;
		PlayerVelocity *= 1.5f;
		rigidbody.useGravity = false;
		rigidbody.velocity = Vector3.zero;
		transform.position += Vector3.up * 10;
		anim.SetBool("Fly", true);
		if (boosterRocket) boosterRocket.SetActive(true);
		Invoke("boosterOff", 10f);
	}

	void boosterOff()
	{
		boosterEnabled = flying = false;
		PlayerVelocity = speedBeforeBooster;
		rigidbody.useGravity = true;
		anim.SetBool("Fly", false);
		if (boosterRocket) boosterRocket.SetActive(false);
	}
}
