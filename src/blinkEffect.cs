/*
 * Waits delayForTween seconds after Awake, then starts an endless linear ping-pong scale of this
 * object to 110% of its size at Awake.
 */
using UnityEngine;
using System.Collections;

public class blinkEffect : MonoBehaviour {

	public Color targetColor = Color.cyan;
	public float tweenDuration = 3f;
	public Color col1;
	public Color col2;
	
	private Hashtable tweenParams;
	private Hashtable args;
	private Hashtable args2;
	public int delayForTween = 2;

	// Use this for initialization
	void Start () {
	}

    void Awake()
    {
        args = new Hashtable();
        // Targets are captured once here. Example: a local scale of (2, 1, 1) gives targets (2.2,
        // 1.1, 1.1).
        args.Add("x", gameObject.transform.localScale.x * 1.1f);
        args.Add("y", gameObject.transform.localScale.y * 1.1f);
        args.Add("z", gameObject.transform.localScale.z * 1.1f);
        args.Add("time", 1);
        args.Add("loopType", "pingPong");
        args.Add("delay", .1f);
        args.Add("easetype", "linear");

        args2 = new Hashtable();
        args2.Add("color", col1);
        args2.Add("time", 1);
        args2.Add("loopType", "pingPong");
        args2.Add("delay", .1f);
        args2.Add("easetype", "linear");

        // Invoke takes seconds as a float, so the int converts implicitly.
        Invoke("tweenIT", delayForTween);
    }

	void tweenIT(){
        
        iTween.ScaleTo(this.gameObject, args);
	}

}
