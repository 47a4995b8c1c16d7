/*
 * Runs the main-menu shop scene. It loads coins and the equipped selections from PlayerPrefs and
 * lets the player cycle through skins and two weapon slots, then buy or equip them. check_body and
 * checkwq are the shared refresh routines: almost every handler writes PlayerPrefs first and then
 * calls one of them, so each refresh reflects the saved state. Ad callbacks raise a shared
 * "watchAD" counter; the values 3, 10 and 20 make the skin 1, foot weapon 3 and hand weapon 3
 * rewards claimable. Buying any other hand weapon starts a countdown on UnityCallSDK.Instance,
 * which Update displays, ReduceTime shortens by 1200 seconds per ad, and which grants the weapon
 * when it reaches zero.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class gameManageMain : MonoBehaviour
{
    /// <summary>
    /// Mirror of the saved "coin" key; every purchase subtracts from it, saves it back and rewrites
    /// coinText in the same step.
    /// </summary>
    [HideInInspector]
    public int coinCount;
    public Text coinText;
    //人物
    public SpriteRenderer bodyImage;
    /// <summary>
    /// Skins indexed by bodyNum; pieceCount_body, HPbody and the icon lookup in check_body use the
    /// same index, so every one of these arrays must be at least as long as body.
    /// </summary>
    public Sprite[] body;
    /// <summary>
    /// Coin price per skin, compared against coinCount in btnBuy_body and shown in pieceText_body.
    /// </summary>
    public int[] pieceCount_body;
    public Text pieceText_body;
    public float[] HPbody;
    public Text HPbodyText;
    //足武器
    public GameObject[] firstwq;
    public int[] pieceCount_firstwq;
    public Text pieceText_firstwq;
    public Sprite[] firstwqIcon;
    public float[] atkFirstWq;
    public Text atkFirstWqText;
    //手武器
    public GameObject[] secondwq;
    public int[] pieceCount_secondwq;
    public Text pieceText_secondwq;
    public Sprite[] secondwqIcon;
    public float[] atkSecondWq;
    public Text atkSecondWqText;
    public Text btnBuyText_body;
    /// <summary>
    /// Shared by all three buy methods, which switch it off and on again so its activation replays
    /// on every purchase.
    /// </summary>
    public Text succesText;
    public GameObject noMoneyUI;
    public Transform player;
    /// <summary>
    /// Upward push applied to the preview player; the horizontal corrections use a third of it.
    /// </summary>
    public float forceCount;
    /// <summary>
    /// Resting position of the preview player, captured in Start; FixedUpdate pulls the player back
    /// toward it, and checkwq snaps both the player and wqNode onto it.
    /// </summary>
    private Vector3 posTemp;
    private Rigidbody rig;
    private int firstwqNum = 0;//第几个武器
    private int secondwqNum = 0;//第几个武器
    private int bodyNum = 0;//第几种皮肤
    /// <summary>
    /// Instance spawned by checkwq for the current foot weapon; it is destroyed before each new one
    /// is spawned.
    /// </summary>
    private GameObject firstwqTemp;//生成的武器的临时装置
    private GameObject secondwqTemp; //生成的武器的临时装置
    /// <summary>
    /// Parent that gathers every spawned weapon together with its detached sprite and trail
    /// objects; checkwq empties it before each rebuild.
    /// </summary>
    public GameObject wqNode;
    public GameObject btnBodyBuy;
    public GameObject btnBodyUse;
    public GameObject btnwpBuy_1;
    public GameObject btnwpUse_1;
    public GameObject btnwpBuy_2;
    public GameObject btnwpUse_2;
    public GameObject btnBodyReceive;
    public GameObject btnwq1Receive;
    public GameObject btnwq2Receive;

    public GameObject tipBody_Box;
    public Text tipBody_Text;
    public Slider tipBody_Slider;

    public GameObject tipwq1_Box;
    /// <summary>
    /// Ad-progress panel for foot weapon 3 (count out of 10), shown by checkwq only while that
    /// reward is not yet earned.
    /// </summary>
    public GameObject tipwq1_AD;
    public Text tipwq1_Text;
    public Slider tipwq1_Slider;

    public GameObject tipwq2_Box;
    /// <summary>
    /// Ad-progress panel for hand weapon 3 (count out of 20).
    /// </summary>
    public GameObject tipwq2_AD;
    public Text tipwq2_Text;
    public Slider tipwq2_Slider;
    
    public GameObject tipBody_Receive;
    public GameObject tipwq1_Receive;
    public GameObject tipwq2_Receive;

    /// <summary>
    /// Lock overlay over the weapon area; it stays active until the unlock animation in Update
    /// finishes or the level requirement is met.
    /// </summary>
    public GameObject lockwq;
    /// <summary>
    /// Set by ShowUnlock one second after Start and cleared when the animation ends; while true,
    /// Update runs the shake-then-grow unlock sequence each frame.
    /// </summary>
    private bool startunlock = false;
    public Sprite unlock;
    public GameObject lockImage;
    /// <summary>
    /// Radius of the random offset used for each shake frame.
    /// </summary>
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    /// <summary>
    /// Seconds of shaking left, reduced by deltaTime times decreaseFactor; with 2 and 1.0 the shake
    /// lasts about two seconds.
    /// </summary>
    public float shake = 2;
    /// <summary>
    /// Seconds of growth left after the shake. Each frame also adds 0.02 to the scale and removes
    /// 0.02 alpha, so at 60 fps the overlay is fully transparent after 50 frames, while growth goes
    /// on for about 120 frames.
    /// </summary>
    public float enlarge = 2;

    /// <summary>
    /// Countdown panel for the selected hand weapon; Update only computes and writes the timer text
    /// while this panel is active in the hierarchy.
    /// </summary>
    public GameObject reduceTime;
    public Text reduceTime_Text;
    public GameObject reduceTip;


    /// <summary>
    /// Resting local position of lockImage, restored when the shake phase ends.
    /// </summary>
    private Vector3 originalPos;
    public GameObject unlockTip;

    public GameObject guide;
    public GameObject box2;
    public GameObject draw;
    public GameObject boxTip;
    public Image rewardImage;
    public Sprite[] rewardSprites;
    public GameObject hide;
    
	// Use this for initialization
	void Start ()
	{
	    // Once refreshbanner is true this block is skipped, so the banner setup runs only on the
	    // first Start that finds it false.
	    if (!UnityCallSDK.refreshbanner)
	    {
	        if (UnityCallSDK.bannerid != null)
	        {
	            // Passes bannerid both as the call name and as the only argument, then zeroes both
	            // banner timers.
	            UnityCallSDK.U3dCallSDK(UnityCallSDK.bannerid, new string[] { UnityCallSDK.bannerid });
	            UnityCallSDK.Instance.bannerTimer30 = 0;
                UnityCallSDK.Instance.bannerTimer60 = 0;
	            UnityCallSDK.banner30 = true;
	        }
	        
            UnityCallSDK.banner60 = false;
	        UnityCallSDK.refreshbanner = true;
	    }
        // Captured before any force is applied, so the anchor is the editor-placed position and
        // not a moved one.
        posTemp = player.position;
	    rig = player.gameObject.GetComponent<Rigidbody>();
        // Initial kick: full force up and one third of it to the left; FixedUpdate then keeps the
        // player hovering near posTemp.
        rig.AddForce(Vector3.up * forceCount);
        rig.AddForce(Vector3.left * (forceCount / 3));
	    // GetInt returns 0 for missing keys, so a fresh save starts with 0 coins and index 0 for
	    // every selection.
	    coinCount = PlayerPrefs.GetInt("coin");
	    coinText.text = string.Empty + coinCount;
	    bodyNum = PlayerPrefs.GetInt("bodyUse");
	    firstwqNum = PlayerPrefs.GetInt("firstwqUse");
	    secondwqNum = PlayerPrefs.GetInt("secondwqUse");

	    // Skin 0 and foot weapon 0 are granted on first run, so the default selections are owned.
	    // No hand weapon is granted, and checkwq spawns none until "secondwqUse" is saved.
	    if (PlayerPrefs.GetInt("body" + 0) == 0)
	    {
	        PlayerPrefs.SetInt("body" + 0, 1);
	    }
	    if (PlayerPrefs.GetInt("firstwq" + 0) == 0)
	    {
	        PlayerPrefs.SetInt("firstwq" + 0, 1);
	    }

	    // Taken before the shake can start, because Update offsets from this value and returns the
	    // image to it.
	    originalPos = lockImage.transform.localPosition;
        // "openbox2" counts bonus boxes earned in Box1Click and not yet opened.
        if (PlayerPrefs.GetInt("openbox2")>0)
        {
            box2.SetActive(true);
        }
        else
        {
            box2.SetActive(false);
        }
	    // Below level 6 the weapon lock always shows. From level 6 it plays the unlock once; after
	    // that, "lockwq" is 1 and the overlay stays hidden.
	    if (PlayerPrefs.GetInt("level") >= 6)
	    {
            //未解锁
	        if (PlayerPrefs.GetInt("lockwq") == 0)
	        {
	            lockwq.SetActive(true);
	            Debug.Log(startunlock);
                Invoke("ShowUnlock",1f);

            }
	        else
	        {
                lockwq.SetActive(false);
                
            }
	    }
	    else
	    {
            lockwq.SetActive(true);
	    }
        // Both refreshes rely on bodyNum, firstwqNum and secondwqNum having been loaded above.
        check_body();
        checkwq();
    }

    void Update()
    {
        
        // Unlock sequence: shake the lock image until shake reaches 0, then swap in the unlock
        // sprite and grow it while enlarge counts down.
        if (startunlock)
        {
            // The overlay's own Image is turned off and hide is shown for the duration of the
            // animation.
            lockwq.GetComponent<Image>().enabled = false;
            hide.SetActive(true);
            Debug.Log(startunlock);
            if (shake > 0)
            {
                // Each frame jumps to a new random point inside a sphere of radius shakeAmount
                // around the rest position.
                lockImage.transform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                // Clamped to exactly 0 so the growth branch below starts in the same frame the
                // shake ends.
                shake = 0f;
                lockImage.transform.localPosition = originalPos;
            }
            if (shake <= 0)
            {
                if (enlarge > 0)
                {
                    lockImage.GetComponent<Image>().sprite = unlock;
                    // Scale and alpha change by a fixed step per frame, while enlarge counts down
                    // in seconds, so the final size depends on the frame rate.
                    lockImage.transform.localScale += new Vector3(0.02f, 0.02f, 0.02f);
                    lockwq.GetComponent<CanvasGroup>().alpha -= 0.02f;
                    enlarge -= Time.deltaTime;
                }
                if (enlarge <= 0)
                {
                    // Saving "lockwq" as 1 stops Start from replaying the animation on later
                    // visits; the guide object is shown next.
                    startunlock = false;
                    PlayerPrefs.SetInt("lockwq", 1);
                    lockwq.SetActive(false);
                    hide.SetActive(false);
                    guide.SetActive(true);
                
                }
            }

        }
        if (reduceTime.activeInHierarchy)
        {
            // Cases are indices 0, 1, 2, 6, 4 and 5; index 6 reads timer_wq3. Any other index
            // leaves the text as it was.
            switch (secondwqNum)
            {
                case 0:
                    // Example: timer_wq0 = 3725 gives hh 1, mm (3725 − 3600) / 60 = 2 and ss 5,
                    // shown as "01:02:05"; with 725 seconds hh is 0, so the text is "12:05".
                    int hh = (int)UnityCallSDK.Instance.timer_wq0 / 3600;
                    int mm = (int)(UnityCallSDK.Instance.timer_wq0 - hh * 60 * 60) / 60;
                    int ss = (int)(UnityCallSDK.Instance.timer_wq0 - hh * 60 * 60 - mm * 60);
                    if (hh != 0)
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}:{2:d2}", hh, mm, ss);
                    }
                    else
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}", mm, ss);
                    }

                    // At zero the weapon becomes owned. The event is reported only when it was not
                    // owned before. checkwq then takes the owned branch, which hides reduceTime
                    // and stops these checks.
                    if (UnityCallSDK.Instance.timer_wq0 <= 0)
                    {

                        if (PlayerPrefs.GetInt("secondwq" + secondwqNum) != 1)
                        {
                            UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                        }
                        PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                        checkwq();

                    }

                    break;
                case 1:
                    // Same display and completion logic as case 0, driven by timer_wq1.
                    int hh1 = (int)UnityCallSDK.Instance.timer_wq1 / 3600;
                    int mm1 = (int)(UnityCallSDK.Instance.timer_wq1 - hh1 * 60 * 60) / 60;
                    int ss1 = (int)(UnityCallSDK.Instance.timer_wq1 - hh1 * 60 * 60 - mm1 * 60);
                    if (hh1 != 0)
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}:{2:d2}", hh1, mm1, ss1);
                    }
                    else
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}", mm1, ss1);
                    }
                    if (UnityCallSDK.Instance.timer_wq1 <= 0)
                    {
                        if (PlayerPrefs.GetInt("secondwq" + secondwqNum) != 1)
                        {
                            UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                        }
                        PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                        checkwq();
                    }
                    break;
                case 2:
                    int hh2 = (int)UnityCallSDK.Instance.timer_wq2 / 3600;
                    int mm2 = (int)(UnityCallSDK.Instance.timer_wq2 - hh2 * 60 * 60) / 60;
                    int ss2 = (int)(UnityCallSDK.Instance.timer_wq2 - hh2 * 60 * 60 - mm2 * 60);
                    if (hh2 != 0)
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}:{2:d2}", hh2, mm2, ss2);
                    }
                    else
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}", mm2, ss2);
                    }
                    if (UnityCallSDK.Instance.timer_wq2 <= 0)
                    {
                        if (PlayerPrefs.GetInt("secondwq" + secondwqNum) != 1)
                        {
                            UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                        }
                        PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                        checkwq();
                    }
                    break;
                case 6:
                    // Index 6 is tied to timer_wq3, matching btnBuy_Secondwq and ReduceTime.
                    int hh3 = (int)UnityCallSDK.Instance.timer_wq3 / 3600;
                    int mm3 = (int)(UnityCallSDK.Instance.timer_wq3 - hh3 * 60 * 60) / 60;
                    int ss3 = (int)(UnityCallSDK.Instance.timer_wq3 - hh3 * 60 * 60 - mm3 * 60);
                    if (hh3 != 0)
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}:{2:d2}", hh3, mm3, ss3);
                    }
                    else
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}", mm3, ss3);
                    }
                    if (UnityCallSDK.Instance.timer_wq3 <= 0)
                    {
                        if (PlayerPrefs.GetInt("secondwq" + secondwqNum) != 1)
                        {
                            UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                        }
                        PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                        checkwq();
                    }
                    break;
                case 4:
                    int hh4 = (int)UnityCallSDK.Instance.timer_wq4 / 3600;
                    int mm4 = (int)(UnityCallSDK.Instance.timer_wq4 - hh4 * 60 * 60) / 60;
                    int ss4 = (int)(UnityCallSDK.Instance.timer_wq4 - hh4 * 60 * 60 - mm4 * 60);
                    if (hh4 != 0)
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}:{2:d2}", hh4, mm4, ss4);
                    }
                    else
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}", mm4, ss4);
                    }
                    if (UnityCallSDK.Instance.timer_wq4 <= 0)
                    {
                        if (PlayerPrefs.GetInt("secondwq" + secondwqNum) != 1)
                        {
                            UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                        }
                        PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                        checkwq();
                    }
                    break;
                case 5:
                    int hh5 = (int)UnityCallSDK.Instance.timer_wq5 / 3600;
                    int mm5 = (int)(UnityCallSDK.Instance.timer_wq5 - hh5 * 60 * 60) / 60;
                    int ss5 = (int)(UnityCallSDK.Instance.timer_wq5 - hh5 * 60 * 60 - mm5 * 60);
                    if (hh5 != 0)
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}:{2:d2}", hh5, mm5, ss5);
                    }
                    else
                    {
                        reduceTime_Text.text = string.Format("{0:d2}:{1:d2}", mm5, ss5);
                    }
                    if (UnityCallSDK.Instance.timer_wq5 <= 0)
                    {
                        if (PlayerPrefs.GetInt("secondwq" + secondwqNum) != 1)
                        {
                            UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                        }
                        PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                        checkwq();
                    }
                    break;
            }
            
        }
       
    }

    void FixedUpdate()
    {
        // Keeps the player within 1 unit either side of posTemp.x by pushing back with a third of
        // forceCount. Example: with posTemp.x = 0, a player at x = 1.3 is pushed left.
        if (player.position.x > posTemp.x + 1)
        {
            rig.AddForce(Vector3.left * (forceCount / 3));
        }
        else if (player.position.x < posTemp.x - 1)
        {
            rig.AddForce(Vector3.right * (forceCount / 3));
        }
        
        // Only a drop of more than 0.5 below the anchor triggers the upward push; no force is
        // applied for positions above it.
        if (player.position.y < posTemp.y - 0.5f)
        {
            rig.AddForce(Vector3.up * forceCount);
        }
    }

    public void Box1AD()
    {

        // At most 20 free boxes. Past that, only boxTip is shown and no ad is requested.
        if (PlayerPrefs.GetInt("openbox") < 20)
        {
            // Box1Click is handed over as the callback, together with the code "53"; the reward is
            // given only if U3dCallSDKAction invokes it.
            UnityCallSDK.Instance.U3dCallSDKAction(Box1Click, "53");
        }
        else
        {

            boxTip.SetActive(true);
        }
     
    }

    public void Box1Click()
    {
        Debug.Log(PlayerPrefs.GetInt("openbox"));
        // The cap is checked again because this runs later, as a callback.
        if (PlayerPrefs.GetInt("openbox") < 20)
        {
            // Reports the number of this box (1 for the first), read before the counter is raised
            // at the end.
            UnityCallSDK.U3dCallFireBase("free_box", (PlayerPrefs.GetInt("openbox") + 1).ToString());
            // Each ad adds 1 to "watchAD" and updates all three progress bars; at 3 views the
            // sliders read 1.0, 0.3 and 0.15.
            PlayerPrefs.SetInt("watchAD", PlayerPrefs.GetInt("watchAD") + 1);
            tipBody_Text.text = PlayerPrefs.GetInt("watchAD").ToString() + "/3";
            tipBody_Slider.value = (float)PlayerPrefs.GetInt("watchAD") / 3;
            tipwq1_Text.text = PlayerPrefs.GetInt("watchAD").ToString() + "/10";
            tipwq1_Slider.value = (float)PlayerPrefs.GetInt("watchAD") / 10;
            tipwq2_Text.text = PlayerPrefs.GetInt("watchAD").ToString() + "/20";
            tipwq2_Slider.value = (float)PlayerPrefs.GetInt("watchAD") / 20;

            // Equality checks fire once, when the counter reaches each milestone, setting the flag
            // to 1 (claimable); the Receive methods later set it to 2 (claimed).
            if (PlayerPrefs.GetInt("watchAD") == 3)
            {
                PlayerPrefs.SetInt("body1receive", 1);
                check_body();
            }
            if (PlayerPrefs.GetInt("watchAD") == 10)
            {
                PlayerPrefs.SetInt("firstwq3receive", 1);
                checkwq();
            }
            if (PlayerPrefs.GetInt("watchAD") == 20)
            {
                PlayerPrefs.SetInt("secondwq3receive", 1);
                checkwq();
            }
            // Checked against the count before this open: boxes opened at counts 0, 2, 4, 7, 10,
            // 13, 16 and 19 each add one bonus box, eight in total across the 20 free boxes.
            if (PlayerPrefs.GetInt("openbox") == 0 || PlayerPrefs.GetInt("openbox") == 2 ||PlayerPrefs.GetInt("openbox") == 4 || PlayerPrefs.GetInt("openbox") == 7
                || PlayerPrefs.GetInt("openbox") == 10 || PlayerPrefs.GetInt("openbox") == 13 || PlayerPrefs.GetInt("openbox") == 16
                || PlayerPrefs.GetInt("openbox") == 19 )
            {
                PlayerPrefs.SetInt("openbox2", PlayerPrefs.GetInt("openbox2") + 1);
                box2.SetActive(true);
            }

            // rewardSprites[0] is used for the free box and [1] for the bonus box, so the array
            // needs at least two entries.
            rewardImage.sprite = rewardSprites[0];
            draw.SetActive(true);
            // Raised last, so the checks above all saw the count before this open.
            PlayerPrefs.SetInt("openbox",PlayerPrefs.GetInt("openbox")+1);
        }
        else
        {

            boxTip.SetActive(true);
        }
        
    }

    /// <summary>
    /// Opens one bonus box: shows the second reward sprite, uses up one saved bonus box and hides
    /// the button when none remain.
    /// </summary>
    public void Box2Click()
    {
        rewardImage.sprite = rewardSprites[1];
        draw.SetActive(true);
        PlayerPrefs.SetInt("openbox2", PlayerPrefs.GetInt("openbox2")-1);
        if (PlayerPrefs.GetInt("openbox2") <= 0)
        {
            box2.SetActive(false);
        }

    }

    /// <summary>
    /// Called through Invoke from Start; sets the flag that Update uses to run the unlock
    /// animation.
    /// </summary>
    public void ShowUnlock()
    {
        startunlock = true;
        UnityCallSDK.U3dCallFireBase("tutorial_begin");

    }

    /// <summary>
    /// Each tutorial step handler only reports its step name through U3dCallFireBase.
    /// </summary>
    public void turorialClick1()
    {
        UnityCallSDK.U3dCallFireBase("tutorial_first");
    }

    public void turorialClick2()
    {
        UnityCallSDK.U3dCallFireBase("tutorial_second");
    }
    public void turorialClick3()
    {
        UnityCallSDK.U3dCallFireBase("tutorial_third");
    }
    //重置按钮
	public void btnDeleteAll()
	{
		// Removes every saved key: coins, ownership, reward flags, timers and the unlock flag.
		// Values already loaded in this scene stay as they are until it is reloaded.
		PlayerPrefs.DeleteAll();
	}
	public void btnPlay()
    {
        // Nothing is saved here because every handler writes PlayerPrefs as soon as it changes
        // something.
        SceneManager.LoadScene("game");
    }

    public void btnBodyPrevious()
    {
        // Wraps around: going back from 0 lands on the last skin.
        bodyNum--;
        if (bodyNum < 0)
        {
            bodyNum = body.Length - 1;
        }
        check_body();

    }
    public void btnBodyNext()
    {
        bodyNum++;
        if (bodyNum > body.Length - 1)
        {
            bodyNum = 0;
        }
        check_body();
    }
    /// <summary>
    /// Owned skin: equip it. Not owned but affordable: buy and equip it. Otherwise: show noMoneyUI.
    /// </summary>
    public void btnBuy_body()
    {

        if (PlayerPrefs.GetInt("body" + bodyNum) == 1)
        {
            // Equipping only changes the saved selection and the buttons when the shown skin
            // differs from the one already equipped.
            if (PlayerPrefs.GetInt("bodyUse") != bodyNum)
            {
                PlayerPrefs.SetInt("bodyUse", bodyNum);
                btnBodyBuy.SetActive(false);
                btnBodyUse.SetActive(true);
            }
        }
        else if (coinCount >= pieceCount_body[bodyNum])
        {
            UnityCallSDK.U3dCallFireBase("weapon", "body" + bodyNum.ToString());
            coinCount -= pieceCount_body[bodyNum];
            PlayerPrefs.SetInt("coin", coinCount);
            coinText.text = string.Empty + coinCount;
            PlayerPrefs.SetInt("body" + bodyNum, 1);

            succesText.text = "购买成功";
            // Turned off before being turned on, so the object is activated again even if it was
            // already active.
            succesText.gameObject.SetActive(false);
            succesText.gameObject.SetActive(true);
            pieceText_body.gameObject.SetActive(false);
            btnBodyBuy.SetActive(false);
            btnBodyUse.SetActive(true);
            PlayerPrefs.SetInt("bodyUse", bodyNum);
        }
        else
        {
            noMoneyUI.SetActive(true);
        }
        
    }

    /// <summary>
    /// Shows the sprite, price and HP for bodyNum, then picks one of four layouts: owned, skin 1
    /// with ads still needed, skin 1 ready to claim, or buyable.
    /// </summary>
    private void check_body()
    {
        bodyImage.sprite = body[bodyNum];
        // Finds the "icon" sibling under the price text's parent; a missing child named "icon"
        // would fail here.
        pieceText_body.transform.parent.Find("icon").gameObject.GetComponent<Image>().sprite = body[bodyNum];
        pieceText_body.text = string.Empty + pieceCount_body[bodyNum];
        HPbodyText.text = "血量: " + HPbody[bodyNum];
        int hasbody = PlayerPrefs.GetInt("body" + bodyNum);
        if (hasbody == 1)
        {
            pieceText_body.gameObject.SetActive(false);
            btnBodyBuy.SetActive(false);
            btnBodyUse.SetActive(true);
            tipBody_Box.SetActive(false);
            // Simply browsing to an owned skin saves it as the equipped one.
            PlayerPrefs.SetInt("bodyUse", bodyNum);
            btnBodyReceive.SetActive(false);
            // The claim tip depends only on "body1receive" being 1, so it shows on any skin while
            // the reward waits to be claimed.
            if (PlayerPrefs.GetInt("body1receive") == 1)
            {
                tipBody_Receive.SetActive(true);
            }
            else
            {
                tipBody_Receive.SetActive(false);
            }
            
        }
        else
        {
            // Skin 1 cannot be bought; "body1receive" 0 means fewer than three ads have been
            // watched.
            if (bodyNum == 1)
            {
                if (PlayerPrefs.GetInt("body1receive") == 0)
                {
                    pieceText_body.gameObject.SetActive(false);
                    btnBodyBuy.SetActive(false);
                    btnBodyUse.SetActive(false);
                    tipBody_Box.SetActive(true);
                    tipBody_Text.text = PlayerPrefs.GetInt("watchAD").ToString() + "/" + 3;
                    tipBody_Slider.value = (float)PlayerPrefs.GetInt("watchAD") / 3;
                }
                else
                {
                    pieceText_body.gameObject.SetActive(false);
                    btnBodyBuy.SetActive(false);
                    btnBodyUse.SetActive(false);
                    tipBody_Box.SetActive(false);
                    btnBodyReceive.SetActive(true);
                    tipBody_Receive.SetActive(true);
                }
            }
            else
            {
                pieceText_body.gameObject.SetActive(true);
                btnBodyBuy.SetActive(true);
                btnBodyUse.SetActive(false);
                tipBody_Box.SetActive(false);
                btnBodyReceive.SetActive(false);
                if (PlayerPrefs.GetInt("body1receive") == 1)
                {
                    tipBody_Receive.SetActive(true);
                }
                else
                {
                    tipBody_Receive.SetActive(false);
                }
               
            }

            
        }

    }
    public void btnFirstWqPrevious()
    {
        // Wraps from 0 to the last foot weapon; checkwq then rebuilds both weapon slots.
        firstwqNum--;
        if (firstwqNum < 0)
        {
            firstwqNum = firstwq.Length - 1;
        }
        checkwq();
    }
    public void btnFirstWqNext()
    {
        // Wraps past the last foot weapon back to 0.
        firstwqNum++;
        if (firstwqNum > firstwq.Length - 1)
        {
            firstwqNum = 0;
        }
        checkwq();
    }
    public void btnSecondWqPrevious()
    {
        // Wraps from 0 to the last hand weapon.
        secondwqNum--;
        if (secondwqNum < 0)
        {
            secondwqNum = secondwq.Length - 1;
        }
        checkwq();
    }
    public void btnSecondWqNext()
    {
        // Wraps past the last hand weapon back to 0.
        secondwqNum++;
        if (secondwqNum > secondwq.Length - 1)
        {
            secondwqNum = 0;
        }
        checkwq();
    }
    /// <summary>
    /// Same owned, affordable and broke branches as btnBuy_body, but equipping an owned weapon only
    /// saves "firstwqUse", and checkwq is not called after a purchase.
    /// </summary>
    public void btnBuy_Firstwq()
    {
        if (PlayerPrefs.GetInt("firstwq" + firstwqNum) == 1)
        {
            if (PlayerPrefs.GetInt("firstwqUse") != firstwqNum)
            {
                PlayerPrefs.SetInt("firstwqUse", firstwqNum);
            }
        }
        else if (coinCount >= pieceCount_firstwq[firstwqNum])
        {
            UnityCallSDK.U3dCallFireBase("weapon", "firstwq" + firstwqNum.ToString());
            coinCount -= pieceCount_firstwq[firstwqNum];
            PlayerPrefs.SetInt("coin", coinCount);
            coinText.text = string.Empty + coinCount;
            PlayerPrefs.SetInt("firstwq" + firstwqNum, 1);

            succesText.text = "购买成功";
            succesText.gameObject.SetActive(false);
            succesText.gameObject.SetActive(true);
            pieceText_firstwq.gameObject.SetActive(false);
            btnwpBuy_1.SetActive(false);
            btnwpUse_1.SetActive(true);
            PlayerPrefs.SetInt("firstwqUse", firstwqNum);
        }
        else
        {
            noMoneyUI.SetActive(true);
        }
        
    }

    /// <summary>
    /// Rebuilds the weapon preview and both slots' UI. It resets the player and wqNode to posTemp,
    /// clears wqNode, and spawns the foot weapon (+90° yaw) and, when allowed, the hand weapon
    /// (−90°). Their sprite and trail objects are moved under wqNode, then labels and button
    /// layouts are set from the saved ownership.
    /// </summary>
    public void checkwq()
    {
        player.position = posTemp;
        wqNode.transform.position = posTemp;
        // The count is read once and child 0 is destroyed each pass, because DestroyImmediate
        // removes it at once and the next child moves to index 0; three children take three
        // passes.
        int tempLen = wqNode.transform.childCount;
        for (int i = 0; i < tempLen; i++)
        {
            DestroyImmediate(wqNode.transform.GetChild(0).gameObject);
        }
        // The temps were parented to wqNode and may already be gone; a destroyed
        // UnityEngine.Object tests false, so Destroy is skipped for them.
        if (firstwqTemp)
        {
            Destroy(firstwqTemp);
        }
        if (secondwqTemp)
        {
            Destroy(secondwqTemp);
        }
        firstwqTemp = Instantiate(firstwq[firstwqNum], player.position, player.rotation);
        firstwqTemp.transform.eulerAngles += new Vector3(0, 90, 0);
        firstwqTemp.transform.parent = wqNode.transform;
        // Moving the sprite and trail directly under wqNode means the clearing loop above removes
        // them on the next rebuild.
        firstwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.parent = wqNode.transform;
        firstwqTemp.GetComponentInChildren<TrailRenderer>().gameObject.transform.parent = wqNode.transform;
        // The default of −1 keeps the hand slot empty until "secondwqUse" has been saved. After
        // that, the browsed hand weapon is spawned, not necessarily the saved one.
        if (PlayerPrefs.GetInt("secondwqUse", -1) >= 0)
        {
            secondwqTemp = Instantiate(secondwq[secondwqNum], player.position, player.rotation);
            secondwqTemp.transform.eulerAngles += new Vector3(0, -90, 0);
            secondwqTemp.transform.parent = wqNode.transform;
            // Negates the sprite's world z so it sits on the opposite side from the foot weapon;
            // for example, z = 0.4 becomes −0.4.
            secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.position = new Vector3(secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.position.x, secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.position.y, -secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.position.z);
            secondwqTemp.GetComponentInChildren<SpriteRenderer>().gameObject.transform.parent = wqNode.transform;
            secondwqTemp.GetComponentInChildren<TrailRenderer>().gameObject.transform.parent = wqNode.transform;
        }
        // Icons, prices and attack labels for both slots are refreshed on every call, whichever
        // slot changed.
        pieceText_firstwq.transform.parent.Find("icon").gameObject.GetComponent<Image>().sprite = firstwqIcon[firstwqNum];
        pieceText_firstwq.text = string.Empty + pieceCount_firstwq[firstwqNum];
        atkFirstWqText.text = "攻击力: " + atkFirstWq[firstwqNum];
        pieceText_secondwq.transform.parent.Find("icon").gameObject.GetComponent<Image>().sprite = secondwqIcon[secondwqNum];
        pieceText_secondwq.text = string.Empty + pieceCount_secondwq[secondwqNum];
        atkSecondWqText.text = "攻击力: " + atkSecondWq[secondwqNum];

        //firstwq
        int hasFirstwq = PlayerPrefs.GetInt("firstwq" + firstwqNum);
        if (hasFirstwq == 1)
        {
            pieceText_firstwq.gameObject.SetActive(false);
            btnwpBuy_1.SetActive(false);
            btnwpUse_1.SetActive(true);
            tipwq1_Box.SetActive(false);
            tipwq1_AD.SetActive(false);
            // As with skins, browsing to an owned foot weapon saves it as equipped.
            PlayerPrefs.SetInt("firstwqUse", firstwqNum);
            btnwq1Receive.SetActive(false);
            if (PlayerPrefs.GetInt("firstwq3receive") == 1)
            {
                tipwq1_Receive.SetActive(true);
            }
            else
            {
                tipwq1_Receive.SetActive(false);
            }
        }
        else
        {
            // Foot weapon 3 is the 10-ad reward; "firstwq3receive" 0 means it is not yet earned.
            if (firstwqNum == 3)
            {

                if (PlayerPrefs.GetInt("firstwq3receive") == 0)
                {
                    pieceText_firstwq.gameObject.SetActive(false);
                    btnwpBuy_1.SetActive(false);
                    btnwpUse_1.SetActive(false);
                    tipwq1_Box.SetActive(false);
                    tipwq1_AD.SetActive(true);
                    btnwq1Receive.SetActive(false);
                    tipwq1_Text.text = PlayerPrefs.GetInt("watchAD").ToString() + "/" + 10;
                    tipwq1_Slider.value = (float)PlayerPrefs.GetInt("watchAD") / 10;
                }
                else
                {
                    pieceText_firstwq.gameObject.SetActive(false);
                    btnwpBuy_1.SetActive(false);
                    btnwpUse_1.SetActive(false);
                    tipwq1_Box.SetActive(false);
                    tipwq1_AD.SetActive(false);
                    btnwq1Receive.SetActive(true);
                    tipwq1_Receive.SetActive(true);
                }
            }
            else
            {
                // Foot weapon 6 shows tipwq1_Box in place of a price and buy button, so this class
                // offers no way to buy it.
                if (firstwqNum == 6)
                {
                    pieceText_firstwq.gameObject.SetActive(false);
                    btnwpBuy_1.SetActive(false);
                    btnwpUse_1.SetActive(false);
                    tipwq1_Box.SetActive(true);
                    tipwq1_AD.SetActive(false);
                    btnwq1Receive.SetActive(false);
                    
                }
                else
                {
                    pieceText_firstwq.gameObject.SetActive(true);
                    btnwpBuy_1.SetActive(true);
                    btnwpUse_1.SetActive(false);
                    tipwq1_Box.SetActive(false);
                    tipwq1_AD.SetActive(false);
                    btnwq1Receive.SetActive(false);
                }
                // The claim tip follows "firstwq3receive" == 1, whichever weapon is shown.
                if (PlayerPrefs.GetInt("firstwq3receive") == 1)
                {
                    tipwq1_Receive.SetActive(true);
                }
                else
                {
                    tipwq1_Receive.SetActive(false);
                }
            }
        }
        //secondwq
        int hasSecondwq = PlayerPrefs.GetInt("secondwq" + secondwqNum);
        // An owned hand weapon is saved both as "secondwqUse" and "secondwqGet", and its countdown
        // panel is hidden.
        if (hasSecondwq == 1)
        {
            pieceText_secondwq.gameObject.SetActive(false);
            btnwpBuy_2.SetActive(false);
            btnwpUse_2.SetActive(true);
            tipwq2_Box.SetActive(false);
            reduceTime.SetActive(false);
            tipwq2_AD.SetActive(false);
            PlayerPrefs.SetInt("secondwqUse", secondwqNum);
            PlayerPrefs.SetInt("secondwqGet", secondwqNum);
            btnwq2Receive.SetActive(false);
            if (PlayerPrefs.GetInt("secondwq3receive") == 1)
            {
                tipwq2_Receive.SetActive(true);
            }
            else
            {
                tipwq2_Receive.SetActive(false);
            }
            
        }
        else
        {
            // Hand weapon 3 is the 20-ad reward and has no coin price or timer.
            if (secondwqNum == 3)
            {
                if (PlayerPrefs.GetInt("secondwq3receive") == 0)
                {
                    pieceText_secondwq.gameObject.SetActive(false);
                    btnwpBuy_2.SetActive(false);
                    btnwpUse_2.SetActive(false);
                    tipwq2_Box.SetActive(false);
                    tipwq2_AD.SetActive(true);
                    reduceTime.SetActive(false);
                    tipwq2_Text.text = PlayerPrefs.GetInt("watchAD").ToString() + "/" + 20;
                    tipwq2_Slider.value = (float)PlayerPrefs.GetInt("watchAD") / 20;
                    btnwq2Receive.SetActive(false);
                    tipwq2_Receive.SetActive(false);
                }
                else
                {
                    pieceText_secondwq.gameObject.SetActive(false);
                    btnwpBuy_2.SetActive(false);
                    btnwpUse_2.SetActive(false);
                    tipwq2_Box.SetActive(false);
                    tipwq2_AD.SetActive(false);
                    btnwq2Receive.SetActive(true);
                    tipwq2_Receive.SetActive(true);
                    reduceTime.SetActive(false);
                }
                
            }
            else
            {


                // "wq{index}timing" is 0 until the weapon is paid for; after that, the countdown
                // panel replaces the buy button until the timer grants the weapon.
                if (PlayerPrefs.GetInt("wq" + secondwqNum + "timing") == 0)
                {
                    pieceText_secondwq.gameObject.SetActive(true);
                    btnwpBuy_2.SetActive(true);
                    btnwpUse_2.SetActive(false);
                    tipwq2_Box.SetActive(false);
                    reduceTime.SetActive(false);
                    tipwq2_AD.SetActive(false);
                    btnwq2Receive.SetActive(false);
                    
                }
               else
                {
                    pieceText_secondwq.gameObject.SetActive(false);
                    btnwpBuy_2.SetActive(false);
                    btnwpUse_2.SetActive(false);
                    tipwq2_Box.SetActive(false);
                    reduceTime.SetActive(true);
                    tipwq2_Box.SetActive(false);
                    tipwq2_AD.SetActive(false);
                    btnwq2Receive.SetActive(false);
                }

                if (PlayerPrefs.GetInt("secondwq3receive") == 1)
                {
                    tipwq2_Receive.SetActive(true);
                }
                else
                {
                    tipwq2_Receive.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Paying does not grant the weapon: it starts its countdown. Index 3 is ignored here because
    /// it is only an ad reward.
    /// </summary>
    public void btnBuy_Secondwq()
    {
        if (secondwqNum != 3)
        {
            if (coinCount >= pieceCount_secondwq[secondwqNum])
            {



                coinCount -= pieceCount_secondwq[secondwqNum];
                PlayerPrefs.SetInt("coin", coinCount);
                coinText.text = string.Empty + coinCount;

                succesText.text = "购买成功";
                succesText.gameObject.SetActive(false);
                succesText.gameObject.SetActive(true);
                pieceText_secondwq.gameObject.SetActive(false);
                // The hand slot is marked as used right away, so checkwq starts spawning a hand
                // weapon even though ownership comes later.
                PlayerPrefs.SetInt("secondwqUse", secondwqNum);
                // Set for any index, including ones the switch below has no case for.
                PlayerPrefs.SetInt("wq" + secondwqNum + "timing", 1);
                switch (secondwqNum)
                {
                    case 0:
                        // Starts from the remaining time saved by ReduceTime, if any, or else the
                        // full duration: 1200 s for index 0, 2400 for 1, 3600 for 2, 12000 for 6,
                        // 6000 for 4 and 8400 for 5.
                        UnityCallSDK.Instance.timer_wq0 = PlayerPrefs.GetFloat("wq0timer", 1200);
                        PlayerPrefs.SetInt("wq0timing", 1);
                        // Records the local start time as text in "yyyy-MM-dd HH:mm:ss" format.
                        PlayerPrefs.SetString("wq0T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        break;
                    case 1:
                        UnityCallSDK.Instance.timer_wq1 = PlayerPrefs.GetFloat("wq1timer", 2400);
                        PlayerPrefs.SetInt("wq1timing", 1);
                        PlayerPrefs.SetString("wq1T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        break;
                    case 2:
                        UnityCallSDK.Instance.timer_wq2 = PlayerPrefs.GetFloat("wq2timer", 3600);
                        PlayerPrefs.SetInt("wq2timing", 1);
                        PlayerPrefs.SetString("wq2T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        break;
                    case 6:
                        UnityCallSDK.Instance.timer_wq3 = PlayerPrefs.GetFloat("wq3timer", 12000);
                        PlayerPrefs.SetInt("wq3timing", 1);
                        PlayerPrefs.SetString("wq3T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        break;
                    case 4:
                        UnityCallSDK.Instance.timer_wq4 = PlayerPrefs.GetFloat("wq4timer", 6000);
                        PlayerPrefs.SetInt("w40timing", 1);
                        PlayerPrefs.SetString("wq4T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        break;
                    case 5:
                        UnityCallSDK.Instance.timer_wq5 = PlayerPrefs.GetFloat("wq5timer", 8400);
                        PlayerPrefs.SetInt("wq5timing", 1);
                        PlayerPrefs.SetString("wq5T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                        break;
                }
                // With the timing flag now set, the refresh shows the countdown panel, and Update
                // starts ticking its text.
                checkwq();
                
            }
            else
            {
                noMoneyUI.SetActive(true);
            }

        }        
    }

    /// <summary>
    /// Only shows the unlock tip; it changes no saved state.
    /// </summary>
    public void UnlockClick()
    {
        unlockTip.SetActive(true);
        
    }

    /// <summary>
    /// Claims skin 1. "body1receive" becomes 2, which check_body treats as claimed: no claim tip,
    /// and the owned layout applies.
    /// </summary>
    public void ReceiveBody1()
    {
        if (PlayerPrefs.GetInt("body" + 1) != 1)
        {
            UnityCallSDK.U3dCallFireBase("weapon", "body" + 1);
        }
        PlayerPrefs.SetInt("body1receive", 2);
        PlayerPrefs.SetInt("body" + 1, 1);
        check_body();
    }

    /// <summary>
    /// Claims foot weapon 3; the flag value 2 hides its claim button and tip on the next refresh.
    /// </summary>
    public void Receivefirstwq3()
    {
        if (PlayerPrefs.GetInt("firstwq" + 3) != 1)
        {
            UnityCallSDK.U3dCallFireBase("weapon", "firstwq" + 3);
        }
        PlayerPrefs.SetInt("firstwq3receive", 2);
        PlayerPrefs.SetInt("firstwq" + 3, 1);
        checkwq();

    }

    /// <summary>
    /// Claims hand weapon 3 in the same way, with "secondwq3receive" set to 2.
    /// </summary>
    public void Receivesecondwq3()
    {
        if (PlayerPrefs.GetInt("secondwq" + 3) != 1)
        {
            UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + 3);
        }
        PlayerPrefs.SetInt("secondwq3receive", 2);
        PlayerPrefs.SetInt("secondwq" + 3, 1);
        checkwq();

    }

    /// <summary>
    /// The code string is "5" followed by the index, for example "52" for hand weapon 2; ReduceTime
    /// runs only if the call invokes it.
    /// </summary>
    public void ReduceTimeAD()
    {
        UnityCallSDK.Instance.U3dCallSDKAction(ReduceTime,"5" + secondwqNum.ToString());
    }

    public void ReduceTime()
    {
        // Every time-reduction ad also counts toward the shared "watchAD" milestones, exactly as
        // Box1Click does.
        PlayerPrefs.SetInt("watchAD", PlayerPrefs.GetInt("watchAD") + 1);
        tipBody_Text.text = PlayerPrefs.GetInt("watchAD").ToString() + "/3";
        tipBody_Slider.value = (float)PlayerPrefs.GetInt("watchAD") / 3;
        tipwq1_Text.text = PlayerPrefs.GetInt("watchAD").ToString() + "/10";
        tipwq1_Slider.value = (float)PlayerPrefs.GetInt("watchAD") / 10;
        tipwq2_Text.text = PlayerPrefs.GetInt("watchAD").ToString() + "/20";
        tipwq2_Slider.value = (float)PlayerPrefs.GetInt("watchAD") / 20;
        if (PlayerPrefs.GetInt("watchAD") == 3)
        {
            PlayerPrefs.SetInt("body1receive", 1);
            check_body();
        }
        if (PlayerPrefs.GetInt("watchAD") == 10)
        {
            PlayerPrefs.SetInt("firstwq3receive", 1);
            checkwq();
        }
        if (PlayerPrefs.GetInt("watchAD") == 20)
        {
            PlayerPrefs.SetInt("secondwq3receive", 1);
            checkwq();
        }
        reduceTip.SetActive(true);
        // Removes 1200 seconds from the selected hand weapon's countdown; if 1200 or less remains,
        // it is set to zero and the weapon is granted at once. Example: 2400 drops to 1200 after
        // one ad, and the second ad grants the weapon.
        switch (secondwqNum)
        {
            case 0:
                if (UnityCallSDK.Instance.timer_wq0 > 1200)
                {
                    UnityCallSDK.Instance.timer_wq0 -= 1200;
                    // Saving the remainder means btnBuy_Secondwq's GetFloat picks it up instead of
                    // the full duration.
                    PlayerPrefs.SetFloat("wq0timer", UnityCallSDK.Instance.timer_wq0);
                }
                else
                {
                    UnityCallSDK.Instance.timer_wq0 = 0;
                    PlayerPrefs.SetFloat("wq0timer", UnityCallSDK.Instance.timer_wq0);
                    // Grants, equips and records the weapon, then refreshes so the countdown panel
                    // is hidden.
                    PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                    PlayerPrefs.SetInt("secondwqUse", secondwqNum);
                    PlayerPrefs.SetInt("secondwqGet", secondwqNum);
                    UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                    checkwq();
                }

                break;
            case 1:
                if (UnityCallSDK.Instance.timer_wq1 > 1200)
                {
                    UnityCallSDK.Instance.timer_wq1 -= 1200;
                    PlayerPrefs.SetFloat("wq1timer", UnityCallSDK.Instance.timer_wq1);
                }
                else
                {
                    UnityCallSDK.Instance.timer_wq1 = 0;
                    PlayerPrefs.SetFloat("wq1timer", UnityCallSDK.Instance.timer_wq1);
                    PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                    PlayerPrefs.SetInt("secondwqUse", secondwqNum);
                    PlayerPrefs.SetInt("secondwqGet", secondwqNum);
                    UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                    checkwq();
                }
                break;
            case 2:
                if (UnityCallSDK.Instance.timer_wq2 > 1200)
                {
                    UnityCallSDK.Instance.timer_wq2 -= 1200;
                    PlayerPrefs.SetFloat("wq2timer", UnityCallSDK.Instance.timer_wq2);
                }
                else
                {
                    UnityCallSDK.Instance.timer_wq2 = 0;
                    PlayerPrefs.SetFloat("wq2timer", UnityCallSDK.Instance.timer_wq2);
                    PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                    PlayerPrefs.SetInt("secondwqUse", secondwqNum);
                    PlayerPrefs.SetInt("secondwqGet", secondwqNum);
                    UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                    checkwq();
                }
                break;
            case 6:
                // Index 6 uses timer_wq3 and the "wq3timer" key, the same pairing as in Update and
                // btnBuy_Secondwq.
                if (UnityCallSDK.Instance.timer_wq3 > 1200)
                {
                    UnityCallSDK.Instance.timer_wq3 -= 1200;
                    PlayerPrefs.SetFloat("wq3timer", UnityCallSDK.Instance.timer_wq3);
                }
                else
                {
                    UnityCallSDK.Instance.timer_wq3 = 0;
                    PlayerPrefs.SetFloat("wq3timer", UnityCallSDK.Instance.timer_wq3);
                    PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                    PlayerPrefs.SetInt("secondwqUse", secondwqNum);
                    PlayerPrefs.SetInt("secondwqGet", secondwqNum);
                    UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                    checkwq();
                }
                break;
            case 4:
                if (UnityCallSDK.Instance.timer_wq4 > 1200)
                {
                    UnityCallSDK.Instance.timer_wq4 -= 1200;
                    PlayerPrefs.SetFloat("wq4timer", UnityCallSDK.Instance.timer_wq4);
                }
                else
                {
                    UnityCallSDK.Instance.timer_wq4 = 0;
                    PlayerPrefs.SetFloat("wq4timer", UnityCallSDK.Instance.timer_wq4);
                    PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                    PlayerPrefs.SetInt("secondwqUse", secondwqNum);
                    PlayerPrefs.SetInt("secondwqGet", secondwqNum);
                    UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                    checkwq();
                }
                break;
            case 5:
                if (UnityCallSDK.Instance.timer_wq5 > 1200)
                {
                    UnityCallSDK.Instance.timer_wq5 -= 1200;
                    PlayerPrefs.SetFloat("wq5timer", UnityCallSDK.Instance.timer_wq5);
                }
                else
                {
                    UnityCallSDK.Instance.timer_wq5 = 0;
                    PlayerPrefs.SetFloat("wq5timer", UnityCallSDK.Instance.timer_wq5);
                    PlayerPrefs.SetInt("secondwq" + secondwqNum, 1);
                    PlayerPrefs.SetInt("secondwqUse", secondwqNum);
                    PlayerPrefs.SetInt("secondwqGet", secondwqNum);
                    UnityCallSDK.U3dCallFireBase("weapon", "secondwq" + secondwqNum.ToString());
                    checkwq();
                }
                break;
        }
        
    }

}
