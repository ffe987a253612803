/*
 * Runs a store scene. Taps are raycast from the main camera and matched by collider name to one of
 * three actions: a one-time free coin reward, a GoogleIAB purchase, or a return to the menu. Goods
 * are not granted on purchase. Every purchase is consumed as soon as the purchase event or the
 * startup inventory query reports it, and only the consume-success event credits coins or keys
 * through checkWithProductId, which then shows AlertPopUp when one exists. Free rewards are
 * guarded by flags in PlayerPrefs, so each pays at most once per stored data. Input is handled
 * only while the StorePage scene is loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class storeTween : MonoBehaviour
{

    public float FadeTime = 0.5f;

    public Transform[] place;
    public Material[] levels;

    /// <summary>
    /// These ids are queried at startup. All nine of them are recognised by checkWithProductId,
    /// either in its switch or in its key-pack checks.
    /// </summary>
    private string[] skus = new string[] { "com.integer.ninjabladesbrimrun3d.propack", "com.integer.ninjabladesbrimrun3d.boosterpack", "com.integer.ninjabladesbrimrun3d.superpack", "com.integer.ninjabladesbrimrun3d.megapack", "com.integer.ninjabladesbrimrun3d.ultrapack", "com.integer.ninjabladesbrimrun3d.supersurpluspack", "com.integer.ninjabladesbrimrun3d.supersmashpack","com.integer.ninjabladesbrimrun3d.minikeyspack","com.integer.ninjabladesbrimrun3d.megakeyspack" };

    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    GUITexture[] allChildren;
    float screenWidth, screenHight;
    public GameObject playOrBuy;
    Texture2D playTexture;
    Texture2D buyTexture;
    /// <summary>
    /// The field is static, so it survives scene loads. Start resets it to 0 on each store visit.
    /// </summary>
    public static int index = 0;
    public Camera clickcam;
    float scalingObj = 1.5f;
    public static bool isLoggedinOnFacebook;
    public static bool haspublishpermissions;
    public static bool friendsInvited;
    private static Dictionary<string, int> dt;

    //Use this for initialization
    void Start()
    {
        index = 0;
        speed = 20;
        // Seeds the stored unlocked-character count so the key exists for later reads.
        if (!PlayerPrefs.HasKey(GameEnums.TotalUnlockedChars))
        {
            PlayerPrefs.SetInt(GameEnums.TotalUnlockedChars, 0);
        }

        string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        // Handlers are attached after init and before queryInventory, so the inventory result
        // reaches queryInventorySucceededEvent. Each Start adds them again, and OnDisable removes
        // only the consume handler.
        GoogleIAB.init(key);
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIAB.queryInventory(skus);

        // gameConfigs.mee must exist when the store starts.
        gameConfigs.mee.runActions(gameConfigs.INGAME_page);

        // giveCoins and giveCoins2 read these flags, where 0 means the reward is still unpaid.
        if (!PlayerPrefs.HasKey("ShareDone"))
            PlayerPrefs.SetInt("ShareDone", 0);

        if (!PlayerPrefs.HasKey("ShareDone2"))
            PlayerPrefs.SetInt("ShareDone2", 0);
    }

    // A gone store must not credit a later consume again.
    void OnDisable()
    {
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
    }

    /// <summary>
    /// This is the one path that grants bought goods, so a purchase pays out only after GoogleIAB
    /// confirms the consume.
    /// </summary>
    private void consumePurchaseSucceededEvent(GooglePurchase obj)
    {
        checkWithProductId(obj.productId);
    }

    // Update is called once per frame
    void Update()
    {
        // Skips input in any other scene, even if this object is alive there.
        if (Application.loadedLevelName == "StorePage")
            Swipe();
    }

    public void checkCharacterLocks(int checkLock)
    {
        if (PlayerPrefs.GetInt(GameEnums.TotalUnlockedChars) >= checkLock)
        {
        }
    }

    Ray ray;
    RaycastHit hit;
    public void Swipe()
    {
        if (Input.GetMouseButtonDown(0))
        {

            // Both rays come from the same mouse position, so the second raycast below hits the
            // same collider as the first.
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Ray touchRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(touchRay, out hit))
            {
                string _productId = string.Empty, _playload = string.Empty;
                // Paid at once on tap. A missing RecommendDone key reads as 0, so the first tap
                // adds 2000 coins and later taps add nothing.
                if (hit.transform.name == "Recommend" && PlayerPrefs.GetInt("RecommendDone") == 0)
                {
                    print("isclicked on google............");
                    PlayerPrefs.SetInt("RecommendDone", 1);
                    PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins) + 2000);
                }
                if (hit.transform.name == "Share")
                {

                    print("isclicked on FB.............");
                    // Share and invite pay 2 s later through Invoke. Repeated taps queue more
                    // calls, but the ShareDone flags let only the first call pay.
                    Invoke("giveCoins", 2f);
                }

                if (hit.transform.name == "invite")
                {
                    Invoke("giveCoins2", 2f);
                }

                // Each buy button only fills in a product id and a fixed payload. The purchase
                // starts once, after all the name checks.
                if (hit.transform.name == "BoosterPackBuy")
                {
                    print("Booster pack...........");
                    _productId = "com.integer.ninjabladesbrimrun3d.boosterpack";
                    _playload = "payload that gets stored and returned";
                }
                if (hit.transform.name == "ProPackBuy")
                {
                    print("PRO pack...........");
                    _productId = "com.integer.ninjabladesbrimrun3d.propack";
                    _playload = "payload that gets stored and returned";
                }
                if (hit.transform.name == "SuperPackBuy")
                {
                    print("SuperPackBuy pack...........");
                    _productId = "com.integer.ninjabladesbrimrun3d.superpack";
                    _playload = "payload that gets stored and returned";
                }
                if (hit.transform.name == "MegaPackBuy")
                {
                    _productId = "com.integer.ninjabladesbrimrun3d.megapack";
                    _playload = "payload that gets stored and returned";
                    print("MegaPackBuy pack...........");
                }
                if (hit.transform.name == "UltraPackBuy")
                {
                    _productId = "com.integer.ninjabladesbrimrun3d.ultrapack";
                    _playload = "payload that gets stored and returned";
                    print("UltraPackBuy pack...........");
                }
                if (hit.transform.name == "SuperSurplusPackBuy")
                {
                    _productId = "com.integer.ninjabladesbrimrun3d.supersurpluspack";
                    _playload = "payload that gets stored and returned";
                    print("SuperSurplusPackBuy pack...........");
                }
                if (hit.transform.name == "SuperSmashPackBuy")
                {
                    _productId = "com.integer.ninjabladesbrimrun3d.supersmashpack";
                    _playload = "payload that gets stored and returned";
                    print("SuperSmash pack...........");
                }

                if (hit.transform.name == "MiniKeysPackBuy")
                {
                    _productId = "com.integer.ninjabladesbrimrun3d.minikeyspack";
                    _playload = "payload that gets stored and returned";
                    print("MiniKeys pack...........");
                }

                if (hit.transform.name == "MegaKeysPackBuy")
                {
                    _productId = "com.integer.ninjabladesbrimrun3d.megakeyspack";
                    _playload = "payload that gets stored and returned";
                    print("mega pack...........");
                }

                // Menu loads at once, and the rest of this handler still runs in the same frame.
                if (hit.transform.name == "Home")
                {
                    Application.LoadLevel("Menu");
                }

                // An empty id means no buy button was hit, so nothing is bought. Coins are
                // credited later, only through the purchase and consume events.
                if (_productId != string.Empty)
                    GoogleIAB.purchaseProduct(_productId, _playload);
            }

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name == "BuyBtn")
                {

                    if (index == 0)
                    {
                    }
                    else if (index == 1)
                    {
                    }
                }
            }


        }
        // On release, a mostly vertical upward swipe raises index and a downward one lowers it.
        // The guards index < 4 and index > 0 keep index within 0 to 4.
        if (Input.GetMouseButtonUp(0))
        {
            if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && index < 4)
            {
                index++;
                if (index == 0)
                {
                }
                else if (index == 1)
                {


                }
                else if (index == 2)
                {


                }

            }
            
            if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f && index > 0)
            {
                index--;
                if (index == 0)
                {
                }
                else if (index == 1)
                {


                }
                else if (index == 2)
                {

                }
            }

        }

        // Runs on every StorePage frame, whatever the input.
        checkCharacterLocks(index);

    }
    /// <summary>
    /// Adds 2000 coins once. ShareDone is stored in PlayerPrefs, so the reward is not repeated in
    /// later sessions.
    /// </summary>
    void giveCoins()
    {
        if (PlayerPrefs.GetInt("ShareDone") == 0)
        {
            PlayerPrefs.SetInt("ShareDone", 1);
            PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins) + 2000);
        }
    }
    /// <summary>
    /// Adds 5000 coins once, guarded by ShareDone2 the same way giveCoins uses ShareDone.
    /// </summary>
    void giveCoins2()
    {
        if (PlayerPrefs.GetInt("ShareDone2") == 0)
        {

            PlayerPrefs.SetInt("ShareDone2", 1);
            PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins) + 5000);
        }
    }
    void purchaseFailedEvent(string error, int code)
    {

    }

    void queryInventoryFailedEvent(string error)
    {

    }

    /// <summary>
    /// Consumes every owned product the inventory reports. A purchase that was never consumed, for
    /// example because the app closed before the consume, is therefore credited on this store visit
    /// through the consume event. The skus parameter hides the field of the same name inside this
    /// method.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);

        foreach (GooglePurchase p in purchases)
        {
            GoogleIAB.consumeProduct(p.productId);
        }


    }

    /// <summary>
    /// Consumes right away. Coins or keys come only when consumePurchaseSucceededEvent fires.
    /// </summary>
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        GoogleIAB.consumeProduct(purchase.productId);
    }

    void dialogCompletedWithUrlEvent(string url)
    {

        string[] keys = url.Split('&');


        print("unityy friends=" + keys.Length);

        if (!friendsInvited)
        {
            PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins) + 5000);
            friendsInvited = true;
        }
    }
    public float speed = 20;   // The speed that the charicter will turn

    /// <summary>
    /// The switch maps the id to coins, and any id it does not list, including both key packs,
    /// gives 0. The key checks below then add keys. Example: the ultra pack adds 125000 coins with
    /// keys at 0, so the alert says 125000 coins, while the mini keys pack adds 0 coins and 25
    /// keys.
    /// </summary>
    void checkWithProductId(string _productId)
    {

        int coins = 0;
        
        Debug.Log("checking with product " + _productId);
        switch (_productId)
        {

            case "com.integer.ninjabladesbrimrun3d.boosterpack":
                coins = 10000;
                break;

            case "com.integer.ninjabladesbrimrun3d.propack":
                coins = 20000;
                break;

            case "com.integer.ninjabladesbrimrun3d.superpack":
                coins = 30000;
                break;

            case "com.integer.ninjabladesbrimrun3d.megapack":
                coins = 75000;
                break;

            case "com.integer.ninjabladesbrimrun3d.ultrapack":
                coins = 125000;
                break;

            case "com.integer.ninjabladesbrimrun3d.supersurpluspack":
                coins = 750000;
                break;
            case "com.integer.ninjabladesbrimrun3d.supersmashpack":
                coins = 2000000;
                break;
        }

        // Runs even when coins is 0 and then rewrites the same total.
        PlayerPrefs.SetInt(GameEnums.Coins, PlayerPrefs.GetInt(GameEnums.Coins) + coins);



        int keys = 0;
        if (_productId == "com.integer.ninjabladesbrimrun3d.minikeyspack")
        {
            keys = 25;
            PlayerPrefs.SetInt(GameEnums.Keys, PlayerPrefs.GetInt(GameEnums.Keys) + 25);
        }
        if (_productId == "com.integer.ninjabladesbrimrun3d.megakeyspack")
        {
            keys = 50;
            PlayerPrefs.SetInt(GameEnums.Keys, PlayerPrefs.GetInt(GameEnums.Keys) + 50);
        }

        // The alert reports keys if any were added, and otherwise the coin amount, which is 0 for
        // an id the switch does not list.
        if (AlertPopUp.mee)
        {            
            if (keys > 0)
                AlertPopUp.mee.AlertTxt.text = "Added " + keys + " Keys Successfully";
            else
                AlertPopUp.mee.AlertTxt.text = "Added " + coins + " Coins Successfully";

            AlertPopUp.mee.showStoreAletPop();
        }
    }

    public static void postOnFacebook()
    {
    }

}
