/*
 * Drives the gameplay camera. After an intro delay it sets the game state to Playing, then each
 * frame eases toward a point behind the player and turns the player's z position into the distance
 * shown on screen. If that distance stops changing while the player's rigidbody still reports high
 * forward speed, it calls Fall. It reads the shared player through PlyerMStright.playerStraight
 * and the shared state through MironoMultiManager.MyGameState. Once the state is Finished or
 * InRankingPage, it jumps to one end camera point and glides to another.
 */
using UnityEngine;

public class SmoothFollowCs : MonoBehaviour
{
    public static SmoothFollowCs mee = null;
	public Transform target;
	public float distance = 14.43f;
	public float height = -4.3f;
	public float damping = 7.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 7.0f;
    public float smooth1 = 6.0f;
	public GameObject dropsEffect;
	public GameObject magnetIcon;
    public GameObject endParticle;
    public GameObject _loadingSprite;

	private bool failed=false;
    public static int distanceTraveled;
    public float distanceTravelledFloat; 
    public int distanceTraveled2;

    public float startPoint;
    private GameObject gm;
    /// <summary>
    /// Static, so it counts Start calls across scene loads; Update treats only the first one
    /// specially.
    /// </summary>
    private static int firstPoint = 0;

    public bool runOnGround;
    public bool runOnballs;
    public bool onTop;
    Vector3 requiredPos;
    bool airHeightSet;
    float airHeight;
    
	void Start () {
        if (PlyerMStright.playerStraight)
        {
            PlyerMStright.playerStraight.StopRun = false;
        }
        mee = this;
		runOnGround = true;
        startPoint = transform.position.z;
        firstPoint++;
        if (endParticle && endParticle.activeInHierarchy)
            endParticle.SetActive(false); 
        // Chain of timed callbacks: the idle animation plays after 0.05 s, and about 2 s later the
        // loading sprite is hidden and play begins. Update does no following until roughly 2.1 s
        // after Start.
        Invoke("InvokePlayerIdleAnimation", 0.05f);
        MironoMultiManager.MyGameState = MironoMultiManager.GameState.EntryCameraAnimationSetup;
	}

    void InvokePlayerIdleAnimation()
    {
        if (PlyerMStright.playerStraight)
            PlyerMStright.playerStraight.idleAnimation();
        Invoke("OnCameraAnimationCallBack", 2.05f);
    }

    public void OnCameraAnimationCallBack()
    {
        _loadingSprite.SetActive(false);
        MironoMultiManager.MyGameState = MironoMultiManager.GameState.Playing;
        PlyerMStright.playerStraight.runAnimation();
    }

	void Update (){

        // The target is taken from the player whenever it is unset, so a player that appears after
        // Start is still followed.
        if (!target && PlyerMStright.playerStraight)
        {
            target = PlyerMStright.playerStraight.myplayer.transform;
        }
        if (MironoMultiManager.MyGameState == MironoMultiManager.GameState.Playing)
        {
            if (target && PlyerMStright.playerStraight)
            {
                if (!PlyerMStright.playerStraight.StopRun)
                {
                    // The desired spot is in the player's local space, distance units behind and
                    // height units up (negative by default, so below). The Lerp closes damping
                    // times deltaTime of the gap each frame, about 0.12 at 60 fps with damping 7.
                    Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
                    transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);


                    if (PlyerMStright.playerStraight.isGround && (!PlyerMStright.boosterEnabled))
                    {
                        airHeightSet = false;
                        requiredPos = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y + 0.01f, wantedPosition.z - 4.5f), Time.deltaTime * damping * 4);
                    }
                    else if (PlyerMStright.boosterEnabled)
                    {
                        requiredPos = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 40.0f, wantedPosition.z - 4.5f), Time.deltaTime * damping * 4);
                    }

                    else
                    {
                        if (!airHeightSet)
                        {
                            airHeight = transform.position.y + 0.01f;
                            airHeightSet = true;
                        }
                        requiredPos = Vector3.Lerp(transform.position, new Vector3(transform.position.x, airHeight, wantedPosition.z - 4.5f), Time.deltaTime * damping * 4);
                    }

                    distanceTravelledTemp = distanceTravelledFloat;
                    if (MenuPage.isSinglePlayer)
                    {
                        if (firstPoint == 1)
                        {
                            // Distance is z divided by 5, so z 100 gives 20. The first camera
                            // instance in single player, and every multiplayer instance, add the
                            // camera's starting z, so a startPoint of 3 makes that 23.
                            distanceTravelledFloat = startPoint + PlyerMStright.playerStraight.transform.position.z / 5.0f;
                            distanceTraveled = Mathf.RoundToInt(distanceTravelledFloat);
                        }
                        else
                        {
                            distanceTravelledFloat = PlyerMStright.playerStraight.transform.position.z / 5.0f;
                            distanceTraveled = Mathf.RoundToInt(distanceTravelledFloat);
                        }
                    }
                    else
                    {
                        distanceTravelledFloat = startPoint + PlyerMStright.playerStraight.transform.position.z / 5.0f;
                        distanceTraveled = Mathf.RoundToInt(distanceTravelledFloat);
                    }
                    Gui_PlayArea.gui.distanceTxt.text = distanceTraveled.ToString();

                    float difference = distanceTravelledTemp - distanceTravelledFloat;

                    // If the distance changed by less than 0.01 since the last frame, yet the
                    // rigidbody reports z velocity over 50, the player is made to fall. This is
                    // skipped before start, while paused and while a mission popup shows.
                    if (Mathf.Approximately(distanceTravelledTemp, distanceTravelledFloat) || Mathf.Abs(difference) < 0.01f)
                    {
                        if (PlyerMStright.playerStraight.rigidbody.velocity.z > 50.0f && PlyerMStright.IsStarted && !Gui_PlayArea.gamePause && !missionsScript.missionPopShowing)
                            PlyerMStright.playerStraight.Fall();
                    }
                }
                else
                {
                    // On the first frame after the player stops running, the camera is lifted to y
                    // 8 and pulled back 10 units; failed keeps this from repeating.
                    if (!failed)
                    {
                        if (runOnGround)
                        {
                            transform.position = new Vector3(transform.position.x, 8.0f, transform.position.z - 10.0f);
                        }
                        failed = true;
                    }
                }
            }
        }
       else if (MironoMultiManager.MyGameState == MironoMultiManager.GameState.Finished ||
           MironoMultiManager.MyGameState == MironoMultiManager.GameState.InRankingPage)
        {
            // The snap to EndCameraPos1 happens once; every later frame eases toward EndCamPos.
            if (!isCameraResetPosition)
            {
                isCameraResetPosition = true;
                transform.position = EndCameraPos1.transform.position;
                transform.rotation = EndCameraPos1.transform.rotation;
            }
            transform.position = Vector3.Lerp(transform.position, EndCamPos.transform.position, Time.deltaTime * damping);
        }
	}

    public GameObject EndCameraPos1, EndCamPos;
    public Transform[] rankspos;
    private float distanceTravelledTemp;
    private bool isCameraResetPosition;

    void distanceFun()
    {
        // Saves distanceTraveled as the best only when it beats the stored value.
        if (distanceTraveled > PlayerPrefs.GetInt(GameEnums.Distance))
        {
            PlayerPrefs.SetInt(GameEnums.Distance, distanceTraveled);
        }
    }
    
    void SmoothLookAt () {
        // Turns toward the target with world up as up, easing by smooth1 times deltaTime per
        // frame.
        Vector3 relativePos = target.position - transform.position;
        Quaternion rotation = Quaternion.LookRotation(relativePos, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation,  smooth1 * Time.deltaTime);
         
    }

    private int BestDistance;
}
