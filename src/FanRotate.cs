using UnityEngine;

/// <summary>
/// This has no behaviour, so attaching it changes nothing at run time.
/// </summary>
public class FanRotate : MonoBehaviour {


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
