/*
 * Runs the scrolling track for a runner scene. Start spawns the local character and, in
 * multiplayer, each opponent or AI racer with its own minimap marker. Update then leapfrogs the
 * two TrackGroup2 objects forward by tempLength as the player passes them. The first leapfrog step
 * picks the next theme index, randomTheme: randomly in single player, from a fixed eight-step
 * sequence with human opponents, and freely at random against AI. restOfThemes then moves the
 * chosen theme and environment to local x 0 and parks the rest far to the side. In single player
 * the second step also runs ManagePowerUps, which drops a power-up or a word letter at a booster
 * place and updates starsToGive; CheckNumbers, reached through NewCheck, spells the word out as
 * letters are collected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Awake stores the instance in the static looptrackCs, so the last instance to wake is the one
/// reachable there.
/// </summary>
public class LoopTrackCs : MonoBehaviour
{
    public Transform Player;

    public static LoopTrackCs looptrackCs;

	public ParticleEmitter waterDrops;
    /// <summary>
    /// Index into each Tracks.Environments array; the check at the end of restOfThemes keeps it in
    /// 0..3, so each Environments array needs at least four entries.
    /// </summary>
    private int ThemeSetRandomValueTrack;
    /// <summary>
    /// Set when majorCurrentTheme changes. On the next restOfThemes call it advances the
    /// environment index, turns randomness back on and redraws randomTheme as 0 or 1.
    /// </summary>
    private bool changeInTrackNo;
    public GameObject allStartThemes;
    private float boosterplacedpos;

    public GameObject Archii;

    public Transform playerPos2;
    public Transform playerStartPos;
    public static GameObject playerObj;
    public static Transform Aj;
    /// <summary>
    /// Distance that fills the whole minimap height; Start sets it to 2000, so a marker's vertical
    /// viewport position is distance travelled divided by 2000.
    /// </summary>
    public static int destination;
    public GUITexture miniMapBorder;
    public GUITexture miniMapPlayer;
    public Light directionLight;
    public static Transform MyHeroTransform;
    /// <summary>
    /// bool1 and bool2 pair up the two leapfrog steps in Update: bool1 blocks a repeat of step one,
    /// and bool2 arms step two until it has run.
    /// </summary>
    private bool bool1;
    private bool bool2;
    private bool bool3;
    private bool track3Bool;
    private bool track4Bool;
    /// <summary>
    /// track2 is re-themed in step one and track1 in step two; booster places for power-ups and
    /// letters are always taken from track2.
    /// </summary>
    public Tracks track1;
    public Tracks track2;
    /// <summary>
    /// tnum0 and tnum1 select the two TrackGroup2 entries; nothing in this class changes them from
    /// 0 and 1.
    /// </summary>
    private int tnum0 = 0;
    /// <summary>
    /// Z thresholds for the two leapfrog steps; a step fires once the player's z is
    /// limitToCreateTrack beyond its threshold.
    /// </summary>
    private float pos1Z;
    private float pos2Z;

    public int[] coinPos;
    public GameObject[] coinSet;

    public GameObject booster;
    public GameObject magnet;
    public GameObject Key;
    private int RandomTrackChangeCount;
    private int tnum1 = 1;
    private int TempIncNumb;
    private int TempIncNumb2;

    public float PlayerXpos;
    /// <summary>
    /// Theme index shared by Update, restOfThemes and ManagePowerUps. It indexes track themes
    /// (offset by 9 while majorCurrentTheme is nonzero) and track2.boosterPlaces.
    /// </summary>
    public static int randomTheme;
    int MinRandomRange = 0;

    public bool isSpecialTheme;
    private float Speed = 0.5f;

    int checkThemeNumber = 0;

    private float playerMiniMapPosition;
    private float opponentMiniMapPosition;
    private bool canDecrease;

    public bool test1;


    /// <summary>
    /// Exclusive upper bound for the integer Random.Range theme picks, so picks run 0..3 at first;
    /// Update raises it to 7 once the player is far enough down the track.
    /// </summary>
    int MaxRandomRange = 4;

    /// <summary>
    /// Last theme drawn at random in single player; a fresh draw equal to it is bumped up by one,
    /// e.g. R 2 and a draw of 2 gives 3.
    /// </summary>
    int R=7;

    int totalTracks = 17;
    /// <summary>
    /// In single player a randomTheme equal to this forces a new random draw. restOfThemes parks
    /// the theme at this index even when it is the chosen one.
    /// </summary>
    int safeTheme = 8;

	public int starsToGive;
    int timesMissionObjsShowing;
    int collectObjsCountForStars;
    private int[] ThemeArray0 = { 5, 4, 5, 0, 3, 1, 0, 2 };
    /// <summary>
    /// Fixed eight-step theme sequences for multiplayer with human opponents: currentThemename "1"
    /// to "5" selects ThemeArray1 to ThemeArray5, stepped by checkThemeNumber, which wraps at 8.
    /// </summary>
    private int[] ThemeArray1 = { 0, 1, 2, 5, 4, 0, 2, 3 };
    private int[] ThemeArray2 = { 3, 4, 2, 1, 5, 1, 0, 4 };
    private int[] ThemeArray3 = { 2, 3, 1, 5, 4, 2, 0, 1 };
    private int[] ThemeArray4 = { 5, 1, 2, 3, 4, 5, 2, 1 };
    private int[] ThemeArray5 = { 5, 4, 5, 0, 3, 1, 0, 2 };

    /// <summary>
    /// Results of buttoncalculations; only ydashval and zval are used, to size the minimap
    /// textures.
    /// </summary>
    private float xval;
    private float xdashval;
    private float ydashval;
    float zval;
   
    /// <summary>
    /// 0 or 1; while nonzero, restOfThemes shifts the theme index up by 9.
    /// </summary>
    int majorCurrentTheme=0;

    /// <summary>
    /// Counts down once per ManagePowerUps call; a power-up or letter is placed only when it runs
    /// out, and is then reset to a value that depends on the mission range.
    /// </summary>
    private int powerupDelayCount=1;
    /// <summary>
    /// False while a major theme switch is pending: Update keeps randomTheme unchanged and
    /// restOfThemes does not bring the chosen theme into place.
    /// </summary>
    private bool IsRandomAvaliable = true;
    private bool ThemeIncrement = true;

    /// <summary>
    /// Letters still to collect in the current word mission.
    /// </summary>
    public int totlaitems;
    public string word;
    public int num;
    public char letter;
    public char A;

    /// <summary>
    /// Letters collected so far; destroyLetter copies it into the mission word text.
    /// </summary>
    private string str;
    GameObject letterToShow;

    public GameObject[] alphabets;
    public int i;
    /// <summary>
    /// Position in word of the letter now on the track.
    /// </summary>
    public int j=-1;
    public string st;
    public int LetterCount;
    /// <summary>
    /// Stand-alone sprite that replays the collected letter flying toward the camera, so the
    /// spawned letter object can be destroyed at once.
    /// </summary>
    public SpriteRenderer dummyLetter;

    private Collider dumCollider;

    public int characterSpeed = 60;

    /// <summary>
    /// Subtracted from the player's z, so a step with threshold 0 fires when the player reaches z
    /// 40.
    /// </summary>
    private float limitToCreateTrack = 40f;        //------charater pos in trackes

    /// <summary>
    /// Z spacing between the two track groups; each step moves one group this far ahead of the
    /// other.
    /// </summary>
    private float tempLength = 246.82f;
    bool check1 = true;

    public string ChartoLoad = string.Empty;

    /// <summary>
    /// Values RandNoRepeat will not return.
    /// </summary>
    private List<int> usedValues = new List<int>();
    /// <summary>
    /// The two track segments that leapfrog each other in Update.
    /// </summary>
    public GameObject[] TrackGroup2 = new GameObject[2];

    /// <summary>
    /// True until the first Start runs, after which Start sets it false.
    /// </summary>
    public static bool isStart = true;

    void Awake()
    {
        // The mute state is stored as the string "true" or "false", with "false" as the default
        // when the key is absent.
        mute.isMuted = System.Boolean.Parse(PlayerPrefs.GetString(GameEnums.isMuted, "false"));
        looptrackCs = this;
        // The integer Random.Range excludes 3, so it draws 0, 1 or 2; 1 and 2 both become 1,
        // giving single player a one-in-three chance of storing 0. Multiplayer always stores 1.
        int randomNum = Random.Range(0, 3);
        if (randomNum > 0)
        {
            randomNum = 1;
        }
        if(!MenuPage.isSinglePlayer){
            randomNum=1;
        }
        PlayerPrefs.SetInt("IS_GAME_NIGHT_THEME", randomNum);
    }

    void setQualityAndRenderSettings(){
        // Turns anti-aliasing and fog off and limits skinning to one bone weight per vertex.
        QualitySettings.antiAliasing = 0;
        QualitySettings.blendWeights = BlendWeights.OneBone;
        RenderSettings.fog = false;
    }

    // Use this for initialization
    void Start()
    {
        // Colliders on every theme of both tracks are switched off first; restOfThemes later turns
        // them back on only for the theme it places.
        setDatasInStartForObstacles(track1.themes);
        setDatasInStartForObstacles(track2.themes);
        destination = 2000;
        miniMapBorder = GameObject.Find("miniMapBorder").guiTexture;
        // Sizes the border to its own pixel size scaled by Screen.width/480 (see
        // buttoncalculations). The height gets an extra 8% of the screen width, e.g. a 40×400
        // texture on a 1920-wide screen becomes 160 × 1753.6.
        buttoncalculations(miniMapBorder.pixelInset.width, miniMapBorder.pixelInset.height, 480f, 1280f);
        miniMapBorder.pixelInset = new Rect(0f, 0f, Screen.width / ydashval, (Screen.width / zval) + (Screen.width * 0.08f));
        miniMapPlayer = GameObject.Find("miniMapPlayer").guiTexture;
        // This leaves ydashval and zval holding the player marker's values, which the opponent
        // markers reuse below so all markers share one size.
        buttoncalculations(miniMapPlayer.pixelInset.width, miniMapPlayer.pixelInset.height, 480f, 1280f);
        miniMapPlayer.pixelInset = new Rect(0f, 0f, Screen.width / ydashval, Screen.width / zval);
        printMy.printMyResult("this is LoopTrack");

         playerPos2 = GameObject.Find("PlayerPos2").transform;
         playerStartPos = GameObject.Find("PlayerStartPos").transform;
        coinPos =new int[] {10,0,-10 };
        ChartoLoad = characterSelTween.charSelected;

        // Falls back to the "Player1" resource when no character has been selected.
        if(ChartoLoad == null || ChartoLoad == string.Empty){

            ChartoLoad = "Player1";
            printMy.printMyResult("mirono ChartoLoad is null " + ChartoLoad);
        }

        // Counts human opponents already placed, to give each a start slot.
        int tempKey = 0;
        if (!MenuPage.isSinglePlayer)
        {
            print("quill MyParticipannt ID=" + GPGMultiplayer.getCurrentPlayerParticipantId());
            foreach (string key in MironoMultiManager.mee.allPlayersCharNamesDict.Keys)
            {
                string charName = MironoMultiManager.mee.allPlayersCharNamesDict[key];
                Debug.Log("balatm creating players=  "+charName);
                // Only the entry whose key equals this device's participant id becomes the
                // controllable character; every other entry is built as an opponent.
                if (key == GPGMultiplayer.getCurrentPlayerParticipantId())
                {
                    //Load the MyCharacter and enable player Controlls:
                    playerObj = Instantiate(Resources.Load(charName)) as GameObject;
                    playerObj.GetComponent<PlyerMStright>().enabled = true;
                    playerObj.GetComponent<Opponent>().enabled = false;

                    playerObj.GetComponent<PlyerMStright>().currentIndex = 0;
                    // The local player starts 7 units to the left (x − 7) of playerStartPos.
                    playerObj.transform.position = new Vector3(playerStartPos.transform.position.x - 7, playerStartPos.position.y, playerStartPos.position.z);
                    MironoMultiManager.mee.allPlayersDict[key] = playerObj.GetComponent<PlyerMStright>();
                    MyHeroTransform = MironoMultiManager.mee.allPlayersDict[key].transform;
                }
                else
                {
                    //Load the MyCharacter and disable player Controlls:
                    GameObject opponentObj = Instantiate(Resources.Load(charName)) as GameObject;
                    if (!gameConfigs.isAIActivated)
                    {
                        opponentObj.GetComponent<PlyerMStright>().enabled = false;
                        opponentObj.GetComponent<Opponent>().enabled = true;

                        opponentObj.GetComponent<Opponent>().currentIndex = 2;

                        // The first human opponent starts at the start x and the second 7 units to
                        // the right, both 5 units behind. Any further opponents all start at one
                        // spot 5 units ahead.
                        if (tempKey <= 1)
                        {
                            opponentObj.transform.position = new Vector3(playerStartPos.transform.position.x + (7 * tempKey), playerStartPos.position.y, playerStartPos.position.z - 5);
                        }
                        else
                        {
                            opponentObj.transform.position = new Vector3(playerStartPos.transform.position.x, playerStartPos.position.y, playerStartPos.position.z + 5);
                        }
                        tempKey++;

                        MironoMultiManager.mee.allPlayersDict[key] = opponentObj.GetComponent<Opponent>();
                        // Each opponent gets its own "Point" marker on the minimap, sized like
                        // miniMapPlayer, which forLoopCheckforOpponents moves every frame.
                        MironoMultiManager.mee.allPlayersDict[key].mytt = Instantiate(Resources.Load("Point")) as GameObject;
                        MironoMultiManager.mee.allPlayersDict[key].mytt.guiTexture.pixelInset = new Rect(0f, 0f, Screen.width / ydashval, Screen.width / zval);
                        printMy.printMyResult("nolan inetialised opponent miniMap");
                    }
                    else
                    {
                        opponentObj.GetComponent<AIPlayerController>().enabled = true;
                        opponentObj.GetComponent<AIPlayerController>().currentIndex = 1;

                        // Every AI opponent starts at the same spot, 7 units right of
                        // playerStartPos.
                        Vector3 tempV = new Vector3(playerStartPos.transform.position.x + 7, playerStartPos.position.y, playerStartPos.position.z);
                        opponentObj.transform.position = tempV;
                        MironoMultiManager.mee.allPlayersDict[key] = opponentObj.GetComponent<AIPlayerController>();
                        MironoMultiManager.mee.allPlayersDict[key].mytt = Instantiate(Resources.Load("Point")) as GameObject;
                        MironoMultiManager.mee.allPlayersDict[key].mytt.guiTexture.pixelInset = new Rect(0f, 0f, Screen.width / ydashval, Screen.width / zval);

                        printMy.printMyResult("nolan inetialised opponent miniMap");

                    }
                }
            }

        }
        else
        {
            // The prefab is loaded from Resources by the selected character's name.
            playerObj= Instantiate(Resources.Load(ChartoLoad)) as GameObject;
            playerObj.GetComponent<PlyerMStright>().enabled = true;
            playerObj.GetComponent<Opponent>().enabled = false;
            if (isStart == true)
            {
                playerObj.transform.position = playerStartPos.position;
            }
            else
            {
                playerObj.transform.position = playerPos2.position;
            }
            playerObj.transform.position = playerStartPos.position;
        }
        Player = playerObj.transform;
        // Renamed so the character can be found under the name "Player".
        Player.gameObject.name = "Player";
        Aj = GameObject.Find("AJ").transform;
        printMy.printMyResult("Player" + Aj);
        bool3 = true;
        // The IsAppStart key is created as "true" when absent and then set to "false", so after
        // any Start it reads "false".
        if (!PlayerPrefs.HasKey(GameEnums.IsAppStart))
        {
            PlayerPrefs.SetString(GameEnums.IsAppStart, "true");
        }
		
        isStart = false;
		
		if (PlayerPrefs.GetString(GameEnums.IsAppStart) == "true"){
			PlayerPrefs.SetString(GameEnums.IsAppStart,"false");
		}

        // The integer Random.Range excludes 5, so this is 3 or 4.
        RandomTrackChangeCount = Random.Range(3, 5);

        if (MenuPage.isSinglePlayer)
        {
            // Single player starts on theme 0, 1 or 2; multiplayer keeps the static randomTheme
            // already held.
            randomTheme = Random.Range(0, 3);
        }
		
        restOfThemes(track2.themes, track2.Environments);
        restOfThemes(track1.themes, track1.Environments);
		
        // Becomes 1 here, so the first multiplayer step reads element 1 of its theme sequence.
        checkThemeNumber++;
        directionLight = GameObject.Find("Directional light").GetComponent<Light>();

        MironoMultiManager.mee.tellToAll("oppchar_" + characterSelTween.charSelected);
        MironoMultiManager.mee.tellToAll("oppchar_" + characterSelTween.charSelected);
        printMy.printMyResult("nolan have given replay 5");
        Debug.Log("balatm Iam ingame and told to all my nameis=" + characterSelTween.charSelected);
        MironoMultiManager.mee.allPagesStart();
        // The leapfrog thresholds start at the scene positions of the two groups.
        pos1Z = TrackGroup2[tnum0].transform.position.z;
        pos2Z = TrackGroup2[tnum1].transform.position.z;
    }

    /// <summary>
    /// Draws from [num1, num2) until the value is not in usedValues; the range must hold at least
    /// one value outside the list, or the loop keeps drawing.
    /// </summary>
    int RandNoRepeat(int num1, int num2)
    {
        int Rnd = Random.Range(num1, num2);
        while (usedValues.Contains(Rnd))
            Rnd = Random.Range(num1, num2);

        return Rnd;
    }

    /// <summary>
    /// Moves each opponent's minimap marker. The "as" cast returns null for entries of the other
    /// controller type and for the local player, so the null check skips them.
    /// </summary>
    void forLoopCheckforOpponents()
    {
        foreach (string key in MironoMultiManager.mee.allPlayersDict.Keys)
        {
            BasePlayerForMulti bplayerForMulti;
            if (gameConfigs.isAIActivated)
            {
                bplayerForMulti = MironoMultiManager.mee.allPlayersDict[key] as AIPlayerController;
            }
            else
            {
                bplayerForMulti = MironoMultiManager.mee.allPlayersDict[key] as Opponent;
            }
            

            if (bplayerForMulti != null && bplayerForMulti.mytt)
            {
                Transform mytt = bplayerForMulti.mytt.guiTexture.transform;

                // Distance is startPoint plus z/5, rounded; it is stored on
                // SmoothFollowCs.mee.distanceTraveled2, which each opponent in turn overwrites.
                SmoothFollowCs.mee.distanceTraveled2 = Mathf.RoundToInt(SmoothFollowCs.mee.startPoint + (bplayerForMulti.gameObject.transform.position.z / 5));
                opponentMiniMapPosition = (SmoothFollowCs.mee.distanceTraveled2 * miniMapBorder.pixelInset.height / destination);

                // The border height cancels out, so y is just distance/destination, e.g. 500 of
                // 2000 puts the marker a quarter of the way up the screen.
                mytt.position = new Vector3(0.01f, opponentMiniMapPosition / miniMapBorder.pixelInset.height, 3.0f);
            }
        }
        
    }

    /// <summary>
    /// Opponent markers are updated only in multiplayer, and stop once the game reaches the ranking
    /// page.
    /// </summary>
    void LateUpdate()
    {
        if (!MenuPage.isSinglePlayer)
        {
            if (MironoMultiManager.MyGameState != MironoMultiManager.GameState.InRankingPage)
                forLoopCheckforOpponents();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Holds the player's z, not x, minus limitToCreateTrack; both leapfrog steps and the 2000
        // check below compare against it.
        PlayerXpos = Player.transform.position.z - limitToCreateTrack;
        
        opponentMiniMapPosition = (SmoothFollowCs.mee.distanceTraveled2 * miniMapBorder.pixelInset.height / destination);
        // The player marker's y works out to distanceTraveled/destination, e.g. 1000 travelled
        // gives 0.5.
        playerMiniMapPosition = (SmoothFollowCs.distanceTraveled * miniMapBorder.pixelInset.height / destination);

        miniMapPlayer.transform.position = new Vector3(0.01f, playerMiniMapPosition / miniMapBorder.pixelInset.height, 0);

        // Leapfrog step one: once the player is limitToCreateTrack past pos1Z, the group at tnum1
        // is moved one tempLength ahead of the group at tnum0. bool1 stops this from firing again
        // until the second step has run.
        if (!bool1 && PlayerXpos >= pos1Z)
        {
            // pos1Z 0 gives pos2Z 246.82, so step two fires when the player reaches z 286.82.
            pos2Z = pos1Z + tempLength;

            TrackGroup2[tnum1].transform.position = new Vector3(TrackGroup2[tnum0].transform.position.x, TrackGroup2[tnum0].transform.position.y, pos2Z);
			
            bool1 = true;
            bool2 = true;
            // In single player each segment adds 0.25 to the player's velocity and a little to
            // animation speed; this stops once velocity reaches 80.
            if (PlyerMStright.playerStraight && MenuPage.isSinglePlayer && PlyerMStright.playerStraight.PlayerVelocity < 80)
            {
                PlyerMStright.playerStraight.PlayerVelocity += 0.25f;
                PlyerMStright.playerStraight.anim.speed += 0.005f;
            }

            TempIncNumb++;

            if (MenuPage.isSinglePlayer)
            {
                printMy.printMyResult("Its SinglePlayer");
                // A special theme freezes randomTheme in single player.
                if (!isSpecialTheme)
                {
                    printMy.printMyResult("Perrin theme BEFORE Randomize " + randomTheme);

                    if (IsRandomAvaliable)
                    {
                        // A new random pick happens only when randomTheme is a multiple of
                        // MaxRandomRange (0 included) or equals safeTheme; otherwise it steps up
                        // by one. With MaxRandomRange 4, randomTheme 2 goes to 3, then 4, which
                        // triggers a draw from 0..3.
                        if (randomTheme % MaxRandomRange == 0 || randomTheme == safeTheme)
                        {
                            randomTheme = UnityEngine.Random.Range(MinRandomRange, MaxRandomRange);
                            printMy.printMyResult("Perrin while RANDOMISING " + randomTheme);
                            if (randomTheme == R)
                            {
                                randomTheme++;
                            }
                            else if (randomTheme > totalTracks - 1)
                            {
                                randomTheme = randomTheme - 2;
                            }

                            R = randomTheme;
                        }
                        else
                        {
                            print("dont RANDOM IT is " + randomTheme);
                            // Themes below totalTracks step up by one; a value of totalTracks
                            // drops back by 4.
                            if (randomTheme < totalTracks)
                            {
                                randomTheme = randomTheme + 1;
                            }
                            else
                            {
                                randomTheme = randomTheme - 4;
                            }
                        }
                    }
                }

                printMy.printMyResult("Perrin theme AFTER Randomize " + randomTheme);
                
                
            }
            else
            {
                printMy.printMyResult("It is MultiPlayer dont randomize themes");
                if (gameConfigs.isAIActivated)
                {
                    // Against AI each segment gets a free random theme, with no fixed sequence.
                    randomTheme = UnityEngine.Random.Range(MinRandomRange, MaxRandomRange);
                }
                else
                {
                    if (checkThemeNumber >= 8)
                    {
                        checkThemeNumber = 0;
                    }

                    printMy.printMyResult("mirono you my current theme  : " + MironoMultiManager.currentThemename);
                    // A currentThemename outside "1" to "5" leaves randomTheme unchanged, but the
                    // sequence counter still advances.
                    if (MironoMultiManager.currentThemename == "1")
                    {
                        randomTheme = ThemeArray1[checkThemeNumber];
                    }
                    else if (MironoMultiManager.currentThemename == "2")
                    {
                        randomTheme = ThemeArray2[checkThemeNumber];
                    }
                    else if (MironoMultiManager.currentThemename == "3")
                    {
                        randomTheme = ThemeArray3[checkThemeNumber];
                    }
                    else if (MironoMultiManager.currentThemename == "4")
                    {
                        randomTheme = ThemeArray4[checkThemeNumber];
                    }
                    else if (MironoMultiManager.currentThemename == "5")
                    {
                        randomTheme = ThemeArray5[checkThemeNumber];
                    }

                    checkThemeNumber++;
                }
            }

            // Beyond 2000 (player z above 2040), picks widen to 0..6. A pick of 6 is what makes
            // restOfThemes consider switching majorCurrentTheme.
            if (PlayerXpos > 2000f)
            {
                printMy.printMyResult("-------- NOw increase MaxTracks" + SmoothFollowCs.distanceTraveled);
                if (MaxRandomRange < 7)
                {
                    MaxRandomRange = 7;
                }
            }


            printMy.printMyResult(randomTheme + "randomTheme....After");
            restOfThemes(track2.themes, track2.Environments);
			
            if (allStartThemes)
            {
                // The start-area themes are hidden once the first step has fired.
                allStartThemes.SetActive(false);
            }
            TempIncNumb = 0;
        }
        if (bool2 && PlayerXpos >= pos2Z)
        {
            // Continuing the example, pos2Z 246.82 gives pos1Z 493.64; clearing both flags lets
            // step one fire again at the new threshold.
            pos1Z = pos2Z + tempLength;

            TrackGroup2[tnum0].transform.position = new Vector3(TrackGroup2[tnum1].transform.position.x, TrackGroup2[tnum1].transform.position.y, pos1Z);
            printMy.printMyResult("TrackGroup2[tnum0] Rotation After" + TrackGroup2[tnum0].transform.rotation);
            bool2 = false;
            bool1 = false;
            TempIncNumb2++;
            TempIncNumb2 = 0;
            if (MenuPage.isSinglePlayer)
            {
                // Power-ups are managed only in single player, once per full leapfrog cycle.
                ManagePowerUps();	
            }
            restOfThemes(track1.themes, track1.Environments);
        }
        if (MenuPage.isSinglePlayer == false)
        {
            if (PlyerMStright.playerStraight)
            {
                // In multiplayer the player's arrow is switched on every frame.
                PlyerMStright.playerStraight.playerArrow.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Called from leapfrog step two in single player. Theme indexes above totalTracks − 1 place
    /// nothing and leave stars untouched.
    /// </summary>
    void ManagePowerUps()
    {

        if (randomTheme > (totalTracks - 1))
        {
            return;
        }

        if (!missionsScript.missionsEnabled)
        {
            // Without missions, the counter starts at 1, so the first call places an item and then
            // every third call does. An item is placed only for the first six themes while
            // majorCurrentTheme is 0, but the counter resets to 3 either way.
            powerupDelayCount--;
            if (powerupDelayCount <= 0)
            {
                if (randomTheme < 6 && majorCurrentTheme == 0)
                {
                    missionsScript.mee.powerUps_NoMissions[Random.Range(0, missionsScript.mee.powerUps_NoMissions.Length)].
                        transform.position = track2.boosterPlaces[randomTheme].position;
                }

                powerupDelayCount = 3;
            }
        }
        else
        {
            powerupDelayCount--;

            // Missions 10 to 30 place an item every second call and missions above 30 every fourth
            // call; earlier missions reset the counter and place an item on every call.
            if (missionsScript.missionNumber >= 10 && missionsScript.missionNumber <= 30)
            {
                print("powerupDelayCount" + powerupDelayCount);
                if (powerupDelayCount == 0)
                {
                    powerupDelayCount = 2;
                }
                else
                {
                    return;
                }
            }
            else if (missionsScript.missionNumber > 30)
            {
                if (powerupDelayCount == 0)
                {
                    powerupDelayCount = 4;
                }
                else
                {
                    return;
                }
            }
            else
            {
                powerupDelayCount = 2;
            }


            print("powerupDelayCount... ToCheck" + powerupDelayCount);
            // missionNumber is 1-based here: mission 1 reads powerUpIndexes[0].
            print("currentMission is " + missionsScript.powerUpIndexes[missionsScript.missionNumber - 1]);

            // A power-up index of 5 marks a word mission, which spawns letters instead of a
            // power-up.
            if (missionsScript.powerUpIndexes[missionsScript.missionNumber - 1] != 5)
            {

                collectObjsCountForStars = missionsScript.mee.getCurrentMissionCount();

                missionsScript.mee.powerUps[missionsScript.powerUpIndexes[missionsScript.missionNumber - 1]].transform.position =
                    track2.boosterPlaces[randomTheme].position;
            }
            else
            {

                // The word's length becomes the item count that starsCalculations grades against.
                word = missionsScript.mee.collectWordsArray[missionsScript.missionNumber];
                printMy.printMyResult("_____ str " + str);
                collectObjsCountForStars = (word.Length);

                // test1 lets the word set-up run once per word mission; CheckNumbers clears it
                // when the word is spelt.
                if (!test1)
                {
                    totlaitems = word.Length;
                    j = 0;
                    test1 = true;
                }
                // word[j] − 65 maps an uppercase ASCII letter to its alphabets entry ('A' → 0, 'C'
                // → 2), so words must be uppercase A–Z and alphabets ordered A to Z.
                letterToShow = Instantiate(alphabets[word[j] - 65],
                  track2.boosterPlaces[randomTheme].position, transform.rotation) as GameObject;
            }
        }
        printMy.printMyResult("______ collectObjsCountForStars " + collectObjsCountForStars);
        // Reached only when something was placed; the early returns above skip the star update.
        starsCalculations();

    }

    void starsCalculations()
    {

        // Grades how many times a mission item has been shown against the count needed. With a
        // count of 5, showings 1–5 give 3 stars, 6–8 give 2 and 9 or more give 1.
        timesMissionObjsShowing++;
        print("timesMissionObjsShowing " + timesMissionObjsShowing + " collectObjsCountForStars " + collectObjsCountForStars);

        if (timesMissionObjsShowing <= collectObjsCountForStars)
        {
            starsToGive = 3;
        }
        else if (timesMissionObjsShowing <= (collectObjsCountForStars + 3))
        {
            starsToGive = 2;
        }
        else if (timesMissionObjsShowing > (collectObjsCountForStars + 3))
        {
            starsToGive = 1;
        }


    }

    void xfun(float buttonwidth, float buttonheight)
    {
        xval = buttonwidth / buttonheight;
    }

    void xdashfun(float buttonwidth, float pageres, float minscreen)
    {
        xdashval = (buttonwidth * minscreen) / pageres;
    }

    void ydashfun(float minscreen, float xdashval)
    {
        ydashval = minscreen / xdashval;
    }

    void zfun()
    {
        zval = xval * ydashval;
    }
    /// <summary>
    /// The order matters: ydashfun takes the xdashval just computed, and zfun needs xval and
    /// ydashval. Net effect: Screen.width/ydashval equals Screen.width·width/pageres and
    /// Screen.width/zval equals Screen.width·height/pageres, so minscreen cancels out, e.g. 40×400
    /// at 1920 wide gives 160×1600.
    /// </summary>
    void buttoncalculations(float buttonwidth, float buttonheight, float pageres, float minscreen)
    {
        xfun(buttonwidth, buttonheight);
        xdashfun(buttonwidth, pageres, minscreen);
        ydashfun(minscreen, xdashval);
        zfun();
    }

    void setDatasInStartForObstacles(GameObject[] gm2)
    {
        for (int i = 0; i < gm2.Length; i++)
        {
            // Switches off colliders on every theme object in the array.
            gm2[i].GetComponent<ThemeDynamicObstacesHandler>().setColliders(false);
        }
    }

    /// <summary>
    /// Brings the chosen theme and environment of one track to local x 0 and parks every other one.
    /// It also carries out the majorCurrentTheme switch, which spans two calls.
    /// </summary>
    void restOfThemes(GameObject[] gm, GameObject[] _enviArray)
    {
        
        int themeIndex =randomTheme;
        int enviroIndex= ThemeSetRandomValueTrack;
        
        if (majorCurrentTheme != 0)
        {
            // With majorCurrentTheme 1, randomTheme 3 selects theme 12, so the themes array must
            // reach randomTheme + 10 entries in that state.
            themeIndex = randomTheme + 9;

            
        }
        enviroIndex = ThemeSetRandomValueTrack;

        for (int i = 0; i < gm.Length; i++)
        {
            // Every theme loses its colliders here, including the chosen one, which gets them back
            // below only when IsRandomAvaliable is true.
            gm[i].GetComponent<ThemeDynamicObstacesHandler>().setColliders(false);
            // Parks each theme that is not chosen at local x 1000·(i+1) (theme 0 at 1000, theme 3
            // at 4000), with coins off; themes already there are skipped. The safeTheme index is
            // parked even when chosen.
            if (gm[i].transform.localPosition.x != (i + 1) * 1000
                && (i != themeIndex || i == safeTheme))
            {
                gm[i].transform.localPosition = new Vector3(1000 * (i + 1),
                gm[i].transform.localPosition.y, gm[i].transform.localPosition.z);
                gm[i].GetComponent<ThemeDynamicObstacesHandler>().coinUpdate(false);
            }
        }
        // While a switch is pending, the chosen theme is not moved or reset; it stays where it
        // was, with colliders off.
        if (IsRandomAvaliable)
        {
            gm[themeIndex].transform.localPosition = new Vector3(0, gm[themeIndex].transform.localPosition.y, gm[themeIndex].transform.localPosition.z);
            gm[themeIndex].GetComponent<ThemeDynamicObstacesHandler>().ResetDynamicObstacles();
            gm[themeIndex].GetComponent<ThemeDynamicObstacesHandler>().coinUpdate(true);
            gm[themeIndex].GetComponent<ThemeDynamicObstacesHandler>().setColliders(true);
        }

        for (int i = 0; i < _enviArray.Length; i++)
        {
            // Environments that are not chosen are parked on the negative side, at −1000·(i+1),
            // with their colliders switched off.
            if (_enviArray[i].transform.localPosition.x != -1000 * (i + 1)
                && i != enviroIndex)
            {
                _enviArray[i].GetComponent<EnvironmentHandler>().resetColliderInEnvironment(false);
                _enviArray[i].transform.localPosition = new Vector3(-1000 * (i + 1), _enviArray[i].transform.localPosition.y, _enviArray[i].transform.localPosition.z);
            }
        }

        // Environment 0 hides its flag objects under theme 5 and shows them under any other theme.
        if (enviroIndex == 0)
        {
            bool setActiveValue = true;
            if (themeIndex == 5)
            {
                setActiveValue = false;
            }
            _enviArray[enviroIndex].GetComponent<EnvironmentHandler>().resetFlagObjectVisibility(setActiveValue);
        }

        // The chosen environment is moved to 0 and its colliders switched on only if it is not
        // already there.
        if (_enviArray[enviroIndex].transform.localPosition.x != 0)
        {
            _enviArray[enviroIndex].GetComponent<EnvironmentHandler>().resetColliderInEnvironment(true);
            _enviArray[enviroIndex].transform.localPosition = new Vector3(0, _enviArray[enviroIndex].transform.localPosition.y, _enviArray[enviroIndex].transform.localPosition.z); ;
        }

        // Completes a switch started on the previous call: the environment index moves one past
        // the value this call used, and randomTheme is redrawn as 0 or 1. Because themeIndex was
        // read earlier, the new randomTheme only takes effect on the next call.
        if (changeInTrackNo)
        {
            ThemeSetRandomValueTrack = enviroIndex;
            if (ThemeIncrement)
            {
                ThemeSetRandomValueTrack += 1;
            }
            else
            {
                ThemeSetRandomValueTrack += 1;
            }
            changeInTrackNo = false;
            IsRandomAvaliable = true;
            randomTheme = Random.Range(0, 2);
        }

        // Theme 6 redraws majorCurrentTheme as 0 or 1. If it changed, randomness pauses and the
        // environment index moves up by one now, and again on the next call: e.g. 1 becomes 2
        // here, the next call shows 2 and then sets 3.
        if (randomTheme == 6 && !changeInTrackNo)
        {
            int oldTheme = majorCurrentTheme;
            majorCurrentTheme = Random.Range(0, 2);
            if (oldTheme == majorCurrentTheme)
            {
                IsRandomAvaliable = true;
                changeInTrackNo = false;
            }
            else
            {
                IsRandomAvaliable = false;
                changeInTrackNo = true;
                if (oldTheme < majorCurrentTheme)
                {
                    ThemeIncrement = true;
                }
                else if (oldTheme > majorCurrentTheme)
                {
                    ThemeIncrement = false;
                }
            }

            if (!IsRandomAvaliable)
            {
                if (ThemeIncrement)
                {
                    ThemeSetRandomValueTrack += 1;
                }
                else
                {
                    ThemeSetRandomValueTrack += 1;
                }
            }

            print("Old track  -- " + oldTheme + "  New Track -- " + majorCurrentTheme);
        }

        // Any environment index outside 0..3 wraps to 0, e.g. 3 + 1 becomes 0.
        if (ThemeSetRandomValueTrack < 0 || ThemeSetRandomValueTrack > 3)
        {
            ThemeSetRandomValueTrack = 0;
        }


    }

    void DisableAllTracks()
    {
    }

    /// <summary>
    /// Trace for "CAT" after set-up (j 0, three letters): the first call adds "C" and spawns 'A',
    /// the second adds "A" and spawns 'T'. The third clears str, resets j and test1, and starts the
    /// next mission.
    /// </summary>
    void CheckNumbers()
    {// This function is used to create the string and to create the letter in enviorment 
        if (totlaitems > 0)
        {
            j++;
            totlaitems = totlaitems - 1;
            str += word[j - 1].ToString();
            // StartCoroutine runs destroyLetter up to its first yield at once, so it captures the
            // letter just collected before letterToShow is replaced by the next one.
            StartCoroutine(destroyLetter());
            if (totlaitems != 0)
            {
                print("word to create" + (word[j] - 65));
                letterToShow = Instantiate(alphabets[word[j] - 65],
                    Vector3.one, Quaternion.identity) as GameObject;


            }

            if (totlaitems <= 0)
            {

                str = string.Empty;
                print("mission over");
                print("start new  mission");
                LetterCount++;
                j = 0;
                test1 = false;
                missionsScript.mee.nextMission();
			
            }
			
        }

    }
    //	Coroutine to move the letter 3d object
    IEnumerator destroyLetter()
    {

        // Copies the collected letter into dummyLetter, flies it in camera space to local x 3.5
        // and 9 units higher while shrinking it to nothing over 2 s, shows the word after 0.5 s,
        // and restores it 2 s later. Destroy only takes effect at the end of the frame, so
        // letterToShow is still readable for the MoveTo target.
        print("letterToShow " + letterToShow);
        dummyLetter.sprite = letterToShow.GetComponent<SpriteRenderer>().sprite;
        dummyLetter.transform.position = letterToShow.transform.position;
        Destroy(letterToShow);
        dummyLetter.transform.parent = Camera.main.transform;

        iTween.MoveTo(dummyLetter.gameObject, iTween.Hash("x", 3.5f, "y", (letterToShow.transform.localPosition.y) + 9f, "time", 2, "isLocal", true));

        iTween.ScaleTo(dummyLetter.gameObject, iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time", 2));
        yield return new WaitForSeconds(0.5f);
        missionsScript.mee.wordTxt.text = str;
        yield return new WaitForSeconds(2f);

        // A time of 0 restores the 2.5 scale at once, ready for the next letter.
        iTween.ScaleTo(dummyLetter.gameObject, iTween.Hash("x", 2.5f, "y", 2.5f, "z", 2.5f, "time", 0));
        dummyLetter.transform.position = Vector3.one;
        dummyLetter.transform.parent = null;

    }
    /// <summary>
    /// Public entry point for CheckNumbers.
    /// </summary>
    public void NewCheck()
    {

        CheckNumbers();
    }

    /// <summary>
    /// Serializable so each track's arrays can be set in the Inspector. themes is indexed by the
    /// theme index, boosterPlaces by randomTheme and Environments by ThemeSetRandomValueTrack.
    /// </summary>
    [System.Serializable]
    public class Tracks
    {
        public GameObject[] themes;//****************the array of all Tracks
        public Transform[] boosterPlaces;
        public GameObject[] AllcoinSets;
        public GameObject[] Environments;
    }
}
