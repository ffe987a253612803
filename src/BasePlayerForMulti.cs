using UnityEngine;

/// <summary>
/// A runner of the race, as MironoMultiManager keeps it: its lane (0 left, 1 centre, 2 right), its
/// model and animator, its minimap marker and the four moves. The run rules here (Opponent's, which
/// keeps its own copy) are shared by PlyerMStright and AIPlayerController.
/// </summary>
public class BasePlayerForMulti : MonoBehaviour
{
	public int currentIndex;
	public bool StopRun;
	public GameObject myplayer;
	public Animator anim;
	public GameObject boosterRocket;
	public Vector3[] positionArray;
	public GameObject mytt;

	/// <summary>The x of the three lanes.</summary>
	public float[] myPlayerPos;
	public float PlayerVelocity;
	public bool isGround;
	/// <summary>Boosted: no hop on turns, no jump or roll, obstacles pass.</summary>
	protected bool flying;
	bool falling;
	Vector3 backPos;
	int backLane;

	protected void setLanes()
	{
		positionArray = new Vector3[3];
		for (int i = 0; i < 3; i++)
			positionArray[i] = new Vector3(myPlayerPos[i], myplayer.transform.position.y, myplayer.transform.position.z);
		PlayerVelocity = MenuPage.isSinglePlayer ? 60f : LoopTrackCs.looptrackCs.characterSpeed;
		backPos = transform.position;
		backLane = currentIndex;
		if (boosterRocket) boosterRocket.SetActive(false);
	}

	/// <summary>
	/// One frame of the run: ground under the model within 4 units, a fall once below y -6 off the
	/// ground, the forward speed, and the model easing to its lane's x.
	/// </summary>
	protected void runStep()
	{
		RaycastHit hit;
		isGround = Physics.Raycast(myplayer.transform.position, -transform.up, out hit, 4) && hit.collider.tag == "Ground";
		if (!isGround && transform.position.y < -6f && !falling)
		{
			falling = true;
			Invoke("fell", 0.1f);
		}
		if (rigidbody)
			rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, PlayerVelocity);
		Vector3 p = myplayer.transform.position;
		myplayer.transform.position = Vector3.Lerp(p, new Vector3(positionArray[currentIndex].x, p.y, p.z), 5 * Time.deltaTime);
	}

	public virtual void RightTurn() { turn(1); }
	public virtual void LeftTurn() { turn(-1); }

	/// <summary>A hop when on the ground, the next lane (kept within 0 to 2), a 15 degree lean for 0.4 s.</summary>
	void turn(int step)
	{
		if (isGround && !flying) rigidbody.AddForce(Vector3.up * 10000);
		currentIndex = Mathf.Clamp(currentIndex + step, 0, 2);
		myplayer.transform.Rotate(0, 15 * step, 0);
		CancelInvoke("straighten");
		Invoke("straighten", 0.4f);
	}

	public virtual void Jump()
	{
		if (isGround && !flying)
		{
			rigidbody.AddForce(Vector3.up * 32000);
			if (!StopRun) anim.SetBool("Jump", true);
			Invoke("landed", 0.6f);
		}
	}

	/// <summary>On the ground a roll of 0.8 s; in the air a push down.</summary>
	public virtual void Roll()
	{
		if (flying) return;
		if (!isGround)
			rigidbody.AddForce(Vector3.down * 30000);
		else
		{
			anim.SetBool("Roll", true);
			Invoke("rolled", 0.8f);
		}
	}

	protected void straighten() { if (!StopRun) myplayer.transform.localRotation = Quaternion.identity; }
	protected void landed() { if (!StopRun) clearAnim(); }
	protected void rolled() { anim.SetBool("Roll", false); }

	protected void clearAnim()
	{
		anim.SetBool("Jump", false);
		anim.SetBool("LeftTurn", false);
		anim.SetBool("RightTurn", false);
		anim.SetBool("Roll", false);
		anim.SetBool("Dead", false);
	}

	/// <summary>
	/// A trigger's rules: an "Obstacle" (unless flying) or a "SlideObstacle" met standing ends the
	/// run; a "startPoint" is where a runner comes back, its lane from its x (above 1 right, below -1 left).
	/// </summary>
	protected void touch(Collider c)
	{
		if ((c.tag == "Obstacle" && !flying) || (c.tag == "SlideObstacle" && !anim.GetBool("Roll")))
			fell();
		if (c.tag == "startPoint")
		{
			backPos = c.transform.position;
			backLane = backPos.x > 1 ? 2 : backPos.x < -1 ? 0 : 1;
		}
	}

	/// <summary>An obstacle hit or a fall.</summary>
	protected virtual void fell() { }

	protected void die()
	{
		StopRun = true;
		clearAnim();
		anim.SetBool("Dead", true);
		rigidbody.velocity = Vector3.zero;
	}

	/// <summary>Runs again from the last start point (or where it started), at y 1, in that lane.</summary>
	protected void respawn()
	{
		StopRun = falling = false;
		rigidbody.useGravity = true;
		transform.position = new Vector3(transform.position.x, 1, backPos.z);
		currentIndex = backLane;
		clearAnim();
	}
}
