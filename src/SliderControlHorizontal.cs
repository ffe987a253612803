/*
 * Keeps the last instance to wake in mee; HideMe deactivates its object.
 */
using UnityEngine;

public class SliderControlHorizontal : MonoBehaviour {

	public static SliderControlHorizontal mee;

	void Awake () {
		mee = this;
	}

	public void HideMe () {
		gameObject.SetActive(false);
	}
}
