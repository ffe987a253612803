/*
 * Scrolls dragObj vertically by mouse drag with inertia and springs it back inside UpperLimit and
 * LowerLimit. On Start it hides popups and staggers entry tweens for the store items before
 * enabling the borders.
 */
using UnityEngine;

public class StoreDrag : MonoBehaviour {
	public GameObject dragObj;
    public static StoreDrag Mee;
	float Pos1, Pos2;
	bool ishold; 
    public float diff;
    private float ydiff;
    private float initx;
    private float offset, Maxlimit, Minlimit;
    public float UpperLimit=3, LowerLimit=-6;
    public bool onpress;
    public bool isMoving;
    public GameObject[] AllElements;
    public GameObject topBorder,BottomBorder;
    private float _delay= 0.2f;

    void Start()
    {
        Mee = this;
        if (PopupManager.mee)
        { PopupManager.mee.hideAllPopups(); }
        AnimateAllbuttons();
        
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0))
        {
            initx = Input.mousePosition.y;
            onpress = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            onpress = false;
            
        }
        if(onpress)
        {
            // Motion is measured from the previous frame's mouse y, so offset is this frame's drag
            // only. A 100 px move gives 0.53, and the object moves twice that, 1.06 units.
            ydiff = Input.mousePosition.y - initx;
            initx = Input.mousePosition.y;
            offset = ydiff * 0.0053f;
            // Frames with under 0.1 px of motion count as not moving.
            if (ydiff < 0.1f && ydiff > -0.1f)
            {
                isMoving = false;
            }
            else
            {
                isMoving = true;
            }
        }
        else
        {
                // After release the last offset shrinks by 10% each frame, so the list keeps
                // gliding and slows to a stop.
                offset = offset * 0.9f;
        }

        dragObj.transform.position = new Vector3(dragObj.transform.position.x, (offset * 2) + dragObj.transform.position.y, dragObj.transform.position.z);
		// Limits are soft: the drag may pass them, and each frame the position is pulled 10 times
		// deltaTime of the way back.
		if (dragObj.transform.position.y >= UpperLimit)
        {
            dragObj.transform.position = Vector3.Lerp(dragObj.transform.position, new Vector3(dragObj.transform.position.x, UpperLimit,
                dragObj.transform.position.z), 10f * Time.deltaTime);
        }

        if (dragObj.transform.position.y <= LowerLimit)
        {
            dragObj.transform.position = Vector3.Lerp(dragObj.transform.position, new Vector3(dragObj.transform.position.x, LowerLimit,
                dragObj.transform.position.z), 10f * Time.deltaTime);
        }
       
	}

    private void AnimateAllbuttons()
    {
        _delay = 0.1f;
        Invoke("enableBorders", _delay + 0.3f);
        // Each non-null element starts 0.2 s after the one before, beginning at 0.1 s; the first
        // two fade in and the rest scale up from zero. Null slots do not advance the delay.
        for (int i = 0; i < AllElements.Length; i++)
        {
            GameObject Item = AllElements[i];
            if (Item != null)
            {
                if (i == 0 || i == 1)
                {
                    iTween.FadeFrom(Item, iTween.Hash("a", 0f, "time", 0.5f, "delay", _delay));
                }
                else
                {
                    iTween.ScaleFrom(Item, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", _delay, "easetype", iTween.EaseType.easeOutBack));
                }
                _delay = _delay + 0.2f;
            }
        }
        
    }

    private void enableBorders()
    {
        topBorder.SetActive(true);
        BottomBorder.SetActive(true);
    }
}
