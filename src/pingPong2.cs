using UnityEngine;

public class pingPong2 : MonoBehaviour {

	// Use this for initialization
	Transform attacher;
	public float yCenter;
	
	//For Fish height max
	public int hight=10;
	
		
	void Start () {
		attacher = transform.Find("SmashBoxAttacher");		
	}
	
	// Update is called once per frame
	void Update () {
		//For Fish Distance from ground and Height Control
		transform.position = new Vector3(transform.position.x, yCenter+Mathf.PingPong(Time.time*2,hight)-hight/2f, transform.position.z);
	}
}
