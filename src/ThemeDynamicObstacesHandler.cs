using UnityEngine;

/// <summary>
/// On each theme of LoopTrackCs's tracks: switches the theme's colliders and coin sets, and puts
/// its moving obstacles back, as the theme is brought onto the track or parked.
/// </summary>
public class ThemeDynamicObstacesHandler : MonoBehaviour
{
	public void setColliders(bool isEnable)
	{
		foreach (Collider c in GetComponentsInChildren<Collider>(true))
			c.enabled = isEnable;
	}

	public void coinUpdate(bool isEnable)
	{
		foreach (coinsVisibleCheck coins in GetComponentsInChildren<coinsVisibleCheck>(true))
			coins.setCoinUpdate(isEnable);
	}

	public void ResetDynamicObstacles()
	{
		foreach (DynamicObstacleScript d in GetComponentsInChildren<DynamicObstacleScript>(true))
			d.ResetGameObjectJoints();
		foreach (MovingObstacle m in GetComponentsInChildren<MovingObstacle>(true))
			m.ResetGameObject();
	}
}
