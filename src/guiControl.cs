/*
 * Static helpers that compute a button scale factor, zval, in stages; buttoncalculations runs them
 * in order because each stage reads the static result of the one before. Example: width 200,
 * height 100, pageres 1000, minscreen 500 give xval 2, xdashval 100, ydashval 5 and zval 10.
 */
using UnityEngine;

public class guiControl : MonoBehaviour {
	
	public static float zval;
	public static  float xval;
	public static  float xdashval;
	public static  float ydashval;
	public static  float buttonwidth;
	public static  float buttonheight;
	public static  float pageres ;
	public static  float minscreen;
	
	public static void xfun(float buttonwidth, float buttonheight)
	{	xval=((buttonwidth)/(buttonheight));
	}
	
	public static void xdashfun(float buttonwidth, float pageres, float minscreen)
	{
		// Scales the button width by minscreen/pageres; a pageres of 0 gives infinity or NaN
		// rather than an exception, because this is float arithmetic.
		xdashval=(buttonwidth*minscreen/pageres);
	}
	
	public static void ydashfun(float minscreen, float xdashval)
	{
		ydashval=((minscreen/xdashval));
	}
	
	public static void zfun()
	{
		zval=((xval)*(ydashval));
	}
	
	public static void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
	{
		xfun(buttonwidth,buttonheight);
		xdashfun( buttonwidth,  pageres,  minscreen);
		// Must follow xdashfun, since it takes the xdashval just stored.
		ydashfun(minscreen, xdashval);
		zfun();
	} 
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
