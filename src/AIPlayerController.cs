using UnityEngine;

/// <summary>
/// The computer rival of a race (gameConfigs.isAIActivated): it runs by the same rules as the
/// player and, every 1 to 3 s, picks a move at random. It waits until the race starts
/// (MironoMultiManager clears StopRun) and runs again from the last start point after a fall.
/// </summary>
public class AIPlayerController : BasePlayerForMulti
{
	void Start()
	{
		setLanes();
		StopRun = true;
		Invoke("think", 2f);
	}

	void Update()
	{
		if (!StopRun) runStep();
	}

	void think()
	{
		if (!StopRun)
		{
			int m = Random.Range(0, 4);
			if (m == 0) RightTurn();
			else if (m == 1) LeftTurn();
			else if (m == 2) Jump();
			else Roll();
		}
		Invoke("think", Random.Range(1f, 3f));
	}

	protected override void fell()
	{
		if (StopRun) return;
		die();
		if (MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing) respawn();
	}

	// Trigger messages reach disabled scripts too, so the copies on other runners keep out.
	void OnTriggerEnter(Collider c)
	{
		if (enabled) touch(c);
	}

	void OnCollisionEnter(Collision c)
	{
		if (enabled && c.gameObject.name == "Box005") fell();
	}
}
