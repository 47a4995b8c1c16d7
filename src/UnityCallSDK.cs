/*
- 类说明：SDK通用接口类
- 用    途：
    - 在Unity游戏中调用SDK中的功能
    - 在游戏物体上挂载这个类，可把这个类设置成单例
- 调用SDK提供的接口方法
    - 需要编辑这个类添加接入游戏所需要的接口
    -使用U3dCallSDK(string, string)，传一个参数是发消息
- 调用格式
    - U3dCallSDK(“函数名”) 、 U3dCallSDK(“函数名“， “参数”) 
*/


using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;
using DG.Tweening;
using LitJson;


/// <summary>
/// Keeps one persistent instance that bridges the game and a native plug-in class reached through
/// AndroidJavaClass. Static methods forward calls out; public instance methods that take one string
/// (SDKCallU3D, ThreadGetState, GetImageBytes) handle replies. It also runs six timed-item
/// countdowns saved in PlayerPrefs and two banner refresh timers.
/// </summary>
public class UnityCallSDK : MonoBehaviour {

	public static float timer = 0;//渠道测试

	public float time = 0;//ios计时器

	public bool getTime = false;//ios计时器

	/// <summary>
	/// Set by the first Awake to run; any later instance removes itself, so every static caller
	/// reaches the same object.
	/// </summary>
	public static UnityCallSDK Instance;

    /// 杀死小兵数
    /// </summary>
    public static int DeadEnemies = 0;
	/// <summary>
	/// 下一关的关卡
	/// <summary>
    public static  string loadlevel = "1";
	/// <summary>
	/// 广告组的N值
	/// <summary>
    public static  string channel = "0";
	/// <summary>
	/// 重复复活次数
	/// <summary>
    public static  int ReliveNum = 0;
	/// <summary>
	/// adid
	/// <summary>
    public static  int adid = 2;

    public static bool automatic = false;
	//banner输入参数
	public static bool banner30 = false;
	/// <summary>
	/// banner30 and banner60 are two refresh modes that Update drives in turn. Reply 150 switches
	/// to the 60 mode; when its timer elapses, Update switches back to the 30 mode.
	/// </summary>
	public static bool banner60 = false;
	/// <summary>
	/// Set by reply 801 to the last of 104, 126, 128 and 129 whose status starts with 1 or 3.
	/// Update passes it as both function name and parameter, so it must stay numeric.
	/// </summary>
	public static string bannerid;
	/// <summary>
	/// bannerTime30 is the interval taken from the plug-in; bannerTimer30 adds up unscaled seconds
	/// toward it and is reset by each refresh and by replies 150, 104, 126, 128 and 129.
	/// </summary>
	public float bannerTime30=0;
	public float bannerTimer30=0;
	/// <summary>
	/// 输入的banner界面停留时间
	/// <summary>
	public float bannerTime60=0;
	/// <summary>
	/// Adds up unscaled seconds in the 60 mode until it reaches bannerTime60.
	/// </summary>
	public float bannerTimer60=0;
	/// <summary>
	/// 输入的点击刷新的时间
	/// <summary>
	public static bool refreshbanner = false;

	/// <summary>
	/// Holds the last message parsed by ThreadGetState.
	/// </summary>
	JsonData jd;
	/// <summary>
	/// Becomes true only in reply 801, after the banner intervals are read; until then Update runs
	/// no banner timing.
	/// </summary>
	public static bool finishInitialize = false;//初始化SDK结束的标记

    /// <summary>
    /// Remaining seconds for six timed items, restored in Awake and counted down in Update. When
    /// nothing is saved, the defaults are 1200, 2400, 3600, 12000, 6000 and 8400 seconds for slots
    /// 0 to 5.
    /// </summary>
    public float timer_wq0 = 0;
    public float timer_wq1 = 0;
    public float timer_wq2 = 0;
    public float timer_wq3 = 0;
    public float timer_wq4 = 0;
    public float timer_wq5 = 0;

    public int levelindex = 0;

	float ADTimer =0;

	public bool SetTimer = false;

	public float ad50time = 0;
	public bool ad50bool = false;

	public int ad50timer = 0;

	/// <summary>
	/// Copies of the id, state, timeInterval and act fields of the last message handled by
	/// ThreadGetState.
	/// </summary>
	public string return_Id;
	public string return_State;
	public string return_Time;
	public string return_Act;

	public static bool starttimer = true;

	/// <summary>
	/// Only the first instance survives. A later one destroys just this component, not its
	/// GameObject, and returns before any timer is restored.
	/// </summary>
	private void Awake()
	{
		if(Instance != null)
		{
			Destroy(this);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
        // The object gets a fixed name, so messages addressed by name find it after scene loads.
        gameObject.name = "UnityCallSDK";

        // Captured once, so all six slots measure elapsed time against the same instant; the new
        // stamps written below read the clock again.
        DateTime dateTimeNow = DateTime.Now;
        // CheckLastLogIn returns 1 when boxtime is missing or at least a day old. openbox then
        // goes back to 0, and the stamp is saved as eight digits (year, month, day), the form
        // CheckLastLogIn parses.
        if (CheckLastLogIn("boxtime")==1) 
        {
            PlayerPrefs.SetInt("openbox", 0);
            PlayerPrefs.SetString("boxtime", DateTime.Now.ToString("yyyy-MM-dd").Replace("-", string.Empty));
        }
        // A timing value of 1 means running. On expiry it becomes 2 and the matching second flag
        // is set to 1, both here and in Update.
        if (PlayerPrefs.GetInt("wq0timing") == 1)
        {
            // If a stamp is saved, the wall-clock gap since it is taken off the stored remainder.
            // Example: 1200 s stored and a stamp 300 s old leave 900 s, which is saved with a
            // fresh stamp.
            if (PlayerPrefs.GetString("wq0T")!=string.Empty)
            {
                //获取上次记录时间
                DateTime TimingRecordTime = Convert.ToDateTime(PlayerPrefs.GetString("wq0T"));
                TimeSpan tsNow = new TimeSpan(dateTimeNow.Ticks);
                TimeSpan tsRecord = new TimeSpan(TimingRecordTime.Ticks);
                //两次计时时间差
                TimeSpan ts = tsNow.Subtract(tsRecord).Duration();
                float difference = (float)ts.TotalSeconds;
                // At this point difference holds the seconds left; zero or less means the item
                // expired while the game was closed.
                difference = PlayerPrefs.GetFloat("wq0timer", 1200) - difference;
                //如果两次计时时间差大于上次计时时长
                if (difference <= 0)
                {
                    // The timer field stays at its default 0 here, which matches the expired
                    // state.
                    PlayerPrefs.SetInt("wq0timing", 2);
                    PlayerPrefs.SetInt("secondwq0", 1);
                }
                else
                {
                    timer_wq0 = difference;
                    // Update in this class never saves its countdown, so the next launch measures
                    // from this remainder and stamp.
                    PlayerPrefs.SetFloat("wq0timer", difference);
                    PlayerPrefs.SetString("wq0T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            else 
            {
                // With no stamp, the countdown resumes from the stored remainder without
                // subtracting any time.
                timer_wq0 = PlayerPrefs.GetFloat("wq0timer", 1200);
            }
        }
        // Same restore as slot 0, with a default of 2400 seconds.
        if (PlayerPrefs.GetInt("wq1timing") == 1)
        {
            if (PlayerPrefs.GetString("wq1T") != string.Empty)
            {
                //获取上次记录时间
                DateTime TimingRecordTime = Convert.ToDateTime(PlayerPrefs.GetString("wq1T"));
                TimeSpan tsNow = new TimeSpan(dateTimeNow.Ticks);
                TimeSpan tsRecord = new TimeSpan(TimingRecordTime.Ticks);
                //两次计时时间差
                TimeSpan ts = tsNow.Subtract(tsRecord).Duration();
                float difference = (float)ts.TotalSeconds;
                difference = PlayerPrefs.GetFloat("wq1timer", 2400) - difference;
                //如果两次计时时间差大于上次计时时长
                if (difference <= 0)
                {
                    PlayerPrefs.SetInt("wq1timing", 2);
                    PlayerPrefs.SetInt("secondwq1", 1);
                }
                else
                {
                    timer_wq1 = difference;
                    PlayerPrefs.SetFloat("wq1timer", difference);
                    PlayerPrefs.SetString("wq1T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            else
            {
                timer_wq1 = PlayerPrefs.GetFloat("wq1timer", 2400);
            }
        }
        // Same restore as slot 0, with a default of 3600 seconds.
        if (PlayerPrefs.GetInt("wq2timing") == 1)
        {
            if (PlayerPrefs.GetString("wq2T") != string.Empty)
            {
                //获取上次记录时间
                DateTime TimingRecordTime = Convert.ToDateTime(PlayerPrefs.GetString("wq2T"));
                TimeSpan tsNow = new TimeSpan(dateTimeNow.Ticks);
                TimeSpan tsRecord = new TimeSpan(TimingRecordTime.Ticks);
                //两次计时时间差
                TimeSpan ts = tsNow.Subtract(tsRecord).Duration();
                float difference = (float)ts.TotalSeconds;
                difference = PlayerPrefs.GetFloat("wq2timer", 3600) - difference;
                //如果两次计时时间差大于上次计时时长
                if (difference <= 0)
                {
                    PlayerPrefs.SetInt("wq2timing", 2);
                    PlayerPrefs.SetInt("secondwq2", 1);
                }
                else
                {
                    timer_wq2 = difference;
                    PlayerPrefs.SetFloat("wq2timer", difference);
                    PlayerPrefs.SetString("wq2T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            else
            {
                timer_wq2 = PlayerPrefs.GetFloat("wq2timer", 3600);
            }
        }
        // Same restore as slot 0, with a default of 12000 seconds. The second flag for this slot
        // is secondwq6, here and in Update, so keep both in step.
        if (PlayerPrefs.GetInt("wq3timing") == 1)
        {
            if (PlayerPrefs.GetString("wq3T") != string.Empty)
            {
                //获取上次记录时间
                DateTime TimingRecordTime = Convert.ToDateTime(PlayerPrefs.GetString("wq3T"));
                TimeSpan tsNow = new TimeSpan(dateTimeNow.Ticks);
                TimeSpan tsRecord = new TimeSpan(TimingRecordTime.Ticks);
                //两次计时时间差
                TimeSpan ts = tsNow.Subtract(tsRecord).Duration();
                float difference = (float)ts.TotalSeconds;
                difference = PlayerPrefs.GetFloat("wq3timer", 12000) - difference;
                //如果两次计时时间差大于上次计时时长
                if (difference <= 0)
                {
                    PlayerPrefs.SetInt("wq3timing", 2);
                    PlayerPrefs.SetInt("secondwq6", 1);
                }
                else
                {
                    timer_wq3 = difference;
                    PlayerPrefs.SetFloat("wq3timer", difference);
                    PlayerPrefs.SetString("wq3T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            else
            {
                timer_wq3 = PlayerPrefs.GetFloat("wq3timer", 12000);
            }
        }
        // Same restore as slot 0, with a default of 6000 seconds.
        if (PlayerPrefs.GetInt("wq4timing") == 1)
        {
            if (PlayerPrefs.GetString("wq4T") != string.Empty)
            {
                //获取上次记录时间
                DateTime TimingRecordTime = Convert.ToDateTime(PlayerPrefs.GetString("wq4T"));
                TimeSpan tsNow = new TimeSpan(dateTimeNow.Ticks);
                TimeSpan tsRecord = new TimeSpan(TimingRecordTime.Ticks);
                //两次计时时间差
                TimeSpan ts = tsNow.Subtract(tsRecord).Duration();
                float difference = (float)ts.TotalSeconds;
                difference = PlayerPrefs.GetFloat("wq4timer", 6000) - difference;
                //如果两次计时时间差大于上次计时时长
                if (difference <= 0)
                {
                    PlayerPrefs.SetInt("wq4timing", 2);
                    PlayerPrefs.SetInt("secondwq4", 1);
                }
                else
                {
                    timer_wq4 = difference;
                    PlayerPrefs.SetFloat("wq4timer", difference);
                    PlayerPrefs.SetString("wq4T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            else
            {
                timer_wq4 = PlayerPrefs.GetFloat("wq4timer", 6000);
            }
        }
        // Same restore as slot 0, with a default of 8400 seconds.
        if (PlayerPrefs.GetInt("wq5timing") == 1)
        {
            if (PlayerPrefs.GetString("wq5T") != string.Empty)
            {
                //获取上次记录时间
                DateTime TimingRecordTime = Convert.ToDateTime(PlayerPrefs.GetString("wq5T"));
                TimeSpan tsNow = new TimeSpan(dateTimeNow.Ticks);
                TimeSpan tsRecord = new TimeSpan(TimingRecordTime.Ticks);
                //两次计时时间差
                TimeSpan ts = tsNow.Subtract(tsRecord).Duration();
                float difference = (float)ts.TotalSeconds;
                difference = PlayerPrefs.GetFloat("wq5timer", 8400) - difference;
                //如果两次计时时间差大于上次计时时长
                if (difference <= 0)
                {
                    PlayerPrefs.SetInt("wq5timing", 2);
                    PlayerPrefs.SetInt("secondwq5", 1);
                }
                else
                {
                    timer_wq5 = difference;
                    PlayerPrefs.SetFloat("wq5timer", difference);
                    PlayerPrefs.SetString("wq5T", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
            }
            else
            {
                timer_wq5 = PlayerPrefs.GetFloat("wq5timer", 8400);
            }
        }
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // The countdowns use scaled Time.deltaTime, so a zero timeScale halts them, while the
        // banner timers use unscaled time. If a slot is set to 1 after Awake without loading its
        // timer field, the field is still 0 and the item expires on the next frame.
        if (PlayerPrefs.GetInt("wq0timing") == 1)//计算限时物品倒计时
        {
            if (timer_wq0 > 0)
            {
                timer_wq0 -= Time.deltaTime;
            }
            // When the value is clamped to 0, the state moves to 2. The state is no longer 1, so
            // later frames skip this block.
            if (timer_wq0 <= 0)
            {
                timer_wq0 = 0;
                PlayerPrefs.SetInt("wq0timing", 2);
                PlayerPrefs.SetInt("secondwq0", 1);
            }
        }
        if (PlayerPrefs.GetInt("wq1timing") == 1)//计算限时物品倒计时
        {
            if (timer_wq1 > 0)
            {
                timer_wq1 -= Time.deltaTime;
            }
            if (timer_wq1 <= 0)
            {
                timer_wq1 = 0;
                PlayerPrefs.SetInt("wq1timing", 2);
                PlayerPrefs.SetInt("secondwq1", 1);
            }
        }
        if (PlayerPrefs.GetInt("wq2timing") == 1)//计算限时物品倒计时
        {
            if (timer_wq2 > 0)
            {
                timer_wq2 -= Time.deltaTime;
            }
            if (timer_wq2 <= 0)
            {
                timer_wq2 = 0;
                PlayerPrefs.SetInt("wq2timing", 2);
                PlayerPrefs.SetInt("secondwq2", 1);
            }
        }
        if (PlayerPrefs.GetInt("wq3timing") == 1)//计算限时物品倒计时
        {
            if (timer_wq3 > 0)
            {
                timer_wq3 -= Time.deltaTime;
            }
            if (timer_wq3 <= 0)
            {
                timer_wq3 = 0;
                PlayerPrefs.SetInt("wq3timing", 2);
                PlayerPrefs.SetInt("secondwq6", 1);
            }
        }
        if (PlayerPrefs.GetInt("wq4timing") == 1)//计算限时物品倒计时
        {
            if (timer_wq4 > 0)
            {
                timer_wq4 -= Time.deltaTime;
            }
            if (timer_wq4 <= 0)
            {
                timer_wq4 = 0;
                PlayerPrefs.SetInt("wq4timing", 2);
                PlayerPrefs.SetInt("secondwq4", 1);
            }
        }
        if (PlayerPrefs.GetInt("wq5timing") == 1)//计算限时物品倒计时
        {
            if (timer_wq5 > 0)
            {
                timer_wq5 -= Time.deltaTime;
            }
            if (timer_wq5 <= 0)
            {
                timer_wq5 = 0;
                PlayerPrefs.SetInt("wq5timing", 2);
                PlayerPrefs.SetInt("secondwq5", 1);
            }
        }
		//游戏banner内刷新计时
		if(finishInitialize){
			// After the interval passes, the plug-in's getAndRe is asked each frame until it
			// echoes bannerid back. Only then is the timer reset; until then the timer keeps
			// growing.
			if(banner30 && bannerTime30>0)
			{
				bannerTimer30 += Time.unscaledDeltaTime;
				if(bannerTimer30>=bannerTime30 && U3dCallSDKReturnid(bannerid,bannerid)==bannerid)
				{
					bannerTimer30 = 0;
				}
			}
			// When the 60 mode elapses, the banner is refreshed through U3dCallSDK, which parses
			// bannerid as an int before its try block. The timers then return to the 30 mode.
			if (banner60 && bannerTime60 > 0)
			{
				bannerTimer60 += Time.unscaledDeltaTime;
				if (bannerTimer60 >= bannerTime60)
				{
					U3dCallSDK(bannerid, bannerid);//刷新60秒广告
					bannerTimer60 = 0;
					banner30 = true;
					banner60 = false;
				}
			}
		}
	}
    //上次登录时间差距
    public int CheckLastLogIn(string lastlogin)
        
    {
       
        // The stored value must be eight digits: the year in characters 0 to 3, the month in 4 to
        // 5, the day from 6 on. An empty value counts as a day or more.
        string strlast= PlayerPrefs.GetString(lastlogin, string.Empty);
        Debug.Log("上次登录时间：" + strlast);
        int iresult=0;
        if(strlast.CompareTo(string.Empty)==0)
        {
            iresult=1;
        }
        else
        {
            int iyear= Int32.Parse(strlast.Remove(4));
            int imonth = Int32.Parse(strlast.Remove(0, 4).Remove(2));
            int iday = Int32.Parse(strlast.Remove(0, 6));
            // The stored day is taken at midnight, so any moment on a later calendar day gives
            // Days >= 1. A stored date in the future gives a negative Days, which neither branch
            // matches, so the result stays 0.
            DateTime dtlastlogin = new DateTime(iyear,imonth,iday);
            DateTime dtnow = DateTime.Now;
            TimeSpan ts = dtnow - dtlastlogin;
            if(ts.Days>=1)
            {
                iresult=1;
            }
            else if(ts.Days==0)
            {
                iresult=0;
            }
        }
        return iresult;
    }

	//根据sdk判断广告是否能进行下一步操作
	public static void U3dCallSDKForAD (string funcName)
	{
		//广告成功返回
		if (U3dCallSDKReturnString (funcName,funcName).Split (',')[0].Equals ("1") || U3dCallSDKReturnString (funcName,funcName).Split (',')[0].Equals ("3"))
		{
			U3dCallSDK (funcName,funcName);
		}
	}

	/// <summary>
	/// 游戏调用UnitySDK通用接口--没有返回值
	/// </summary>
	private static AndroidJavaClass U3dPlugin;
    private const string SDK_JAVA_CLASS = "com.obritra.sdk.U3dPlugin"; //java类名，不要随便修改
    /// <summary>
    /// Only the first two extra arguments are sent, and missing ones go as "strNull". With three or
    /// more arguments, neither length check matches, so both are sent as "strNull".
    /// </summary>
    public static void U3dCallSDK(string funcName,params object[] obj)
    {
		// funcName must be numeric or this throws outside the try. Ids 51–99 mute all audio;
		// SDKCallU3D restores volume when the plug-in reports back with an id in the same range,
		// and the catch below restores it when the call fails, as no report will come then.
		if(int.Parse(funcName)>50 && int.Parse(funcName)<100)
		{
			AudioListener.volume = 0;
		}
        try
        {
            string str = string.Empty;
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    // This string is built only for the log line below.
                    str += obj[i].ToString() + ",";
                }            
            }
            Debug.Log(funcName + ":" + str);

            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
            
			if (null == U3dPlugin)
			{
				Debug.Log ("not find java classcom.obritra.sdk.U3dPlugin");
				return;
			}
			
			string param1 = "strNull";
			string param2 = "strNull";
			
			if (obj != null && obj.Length == 1) {
				param1 = obj[0].ToString();
			}else if (obj != null && obj.Length == 2) {
				param1 = obj[0].ToString();
				param2 = obj[1].ToString();
			}
			
			// The plug-in's U3dCallIOS always receives three strings: the id and two parameters.
			U3dPlugin.CallStatic ("U3dCallIOS",funcName,param1,param2);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
			// The first parse succeeded before the try block, so parsing again here can't throw.
			// Volume is restored because no reply will unmute it.
			if(int.Parse(funcName)>50 && int.Parse(funcName)<100)
			{
				AudioListener.volume = 1;
			}
        }
    }

    /// <summary>
    /// Sends up to three extra arguments, padded with "strNull", plus parameter to the plug-in's
    /// getGameProgress. Unlike U3dCallSDK, the id is not parsed and audio is left alone.
    /// </summary>
    public static void U3dCallFireBase(string id,string parameter = "",params object[] obj)
    {
        try
        {
            string str = string.Empty;
            if (obj != null && obj.Length > 0)
            {
                for (int i = 0; i < obj.Length; i++)
                {
                    str += obj[i].ToString() + ",";
                }
            }
            Debug.Log(id + ":" + str);

            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);

            if (null == U3dPlugin)
            {
                Debug.Log("not find java classcom.obritra.sdk.U3dPlugin");
                return;
            }

            string param1 = "strNull";
            string param2 = "strNull";
            string param3 = "strNull";

            if (obj != null && obj.Length == 1)
            {
                param1 = obj[0].ToString();
            }
            else if (obj != null && obj.Length == 2)
            {
                param1 = obj[0].ToString();
                param2 = obj[1].ToString();
            }
            else if (obj != null && obj.Length == 3)
            {
                param1 = obj[0].ToString();
                param2 = obj[1].ToString();
                param3 = obj[2].ToString();
            }
            U3dPlugin.CallStatic("getGameProgress",id,parameter, param1, param2, param3);
        }
        catch (Exception e)
        {
            Debug.Log("not find func" + e);
        }
    }

	//图片接收--自动广告的图片从本地获取
	public delegate void ShowImage(byte[] _imageBytes, string _title = "", string _message = "", string adRPB = "");
	/// <summary>
	/// The public field names match the JSON keys that JsonUtility reads in GetImageBytes.
	/// </summary>
	[Serializable]
	public class ImageMessage
	{
		public string id;
		public string title;
		public string message;
		public string image;
		public string adRPB;
	}
	/// <summary>
	/// One callback per id; registering the same id again replaces the earlier callback.
	/// </summary>
	Dictionary<string, ShowImage> myEvent = new Dictionary<string, ShowImage>();
	/// <summary>
	/// The callback is registered before the request goes out, so a reply can find it. U3dCallSDK
	/// parses id, so it must be numeric.
	/// </summary>
	public void SendGetImageID(string id, ShowImage showImageFunc)
	{
		if (myEvent.ContainsKey(id))
		{
			myEvent[id] = showImageFunc;
		}
		else
		{
			myEvent.Add(id, showImageFunc);
		}

		U3dCallSDK (id);
	}
    private ImageMessage imageJosn;
	public void GetImageBytes(string getMessage)
	{
		Debug.Log("收到的消息为：" + getMessage);
		imageJosn = JsonUtility.FromJson<ImageMessage>(getMessage);
		// The id is trimmed so stray whitespace in the message still matches the registered key.
		string id = imageJosn.id.Trim();
		Debug.Log("这是新包，收到的长度：" + imageJosn.image.Length);
		// The image field must be valid Base64, or Convert.FromBase64String throws before any
		// callback runs.
		byte[] buffer = Convert.FromBase64String(imageJosn.image);
		// The callback is not removed after it runs, so a later image with the same id calls it
		// again.
		if (myEvent.ContainsKey(id) && myEvent[id] != null)
		{
			myEvent[id](buffer, imageJosn.title.Trim(), imageJosn.message.Trim(), imageJosn.adRPB.Trim());
		}
		else
		{
			Debug.LogError("接收广告图片出错");
		}
	}

	//Action回调事件
	private Action _closeUI;
	/// <summary>
	/// SDKCallU3D calls the stored callback for replies 50 to 58 without a null check, so it must
	/// be set before such a reply arrives.
	/// </summary>
	public void U3dCallSDKAction(Action closeUI,string funcName)
	{   
		_closeUI = closeUI;
		U3dCallSDK(funcName,funcName);
	}

	//回调方法
	public static void OnlyMsgCallSDK(string id,params object[] obj)
	{   
		Debug.Log (id+"         Unity发送的id");
		try
		{

			string str = string.Empty;
			if (obj != null && obj.Length > 0)
			{
				for (int i = 0; i < obj.Length; i++)
				{
					str += obj[i].ToString() + ",";
				}            
			}

			if (U3dPlugin == null)
				U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);

			if (null == U3dPlugin)
			{
				Debug.Log ("not find java classcom.obritra.sdk.U3dPlugin");
				return;
			}

			string param1 = "strNull";
			string param2 = "strNull";
			if (obj != null && obj.Length == 1) {
				param1 = obj [0].ToString ();
			} else if (obj != null && obj.Length == 2) {
				param1 = obj [0].ToString ();
				param2 = obj [1].ToString ();
			}
			
			U3dPlugin.CallStatic ("U3dCallAdListener", id, param1, param2);
		}
		catch (Exception e)
		{
			Debug.Log("not find func" + e);
		}
	}

    /// <summary>
    /// 游戏调用UnitySDK通用接口--回调返回值
    /// </summary>
    public static string U3dCallSDKReturnString(string funcName,params object[] obj)
    {
        try
        {
            Debug.Log(funcName);
            if (U3dPlugin == null)
                U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);

			string param1 = "strNull";
			string param2 = "strNull";
			
			if (obj != null && obj.Length == 1) {
				param1 = obj[0].ToString();
			}else if (obj != null && obj.Length == 2) {
				param1 = obj[0].ToString();
				param2 = obj[1].ToString();
			}
			return U3dPlugin.CallStatic<string>("U3dCallIOSBackString",funcName,param1,param2);
        }
        catch (Exception e)
        {
            Debug.Log("not find func");
            return string.Empty;
        }
    }

    /// <summary>
    /// 收到SDK返回的广告信息
    /// </summary>
    /// <param name="message"></param>
    public void ThreadGetState(string message)
    {
        Debug.Log("收到sdk新方法消息");

        // 2.解析Json数据
        jd = JsonMapper.ToObject(message);
		Debug.Log ("return_Id:" + jd ["id"]);
		return_Id = jd ["id"].ToString();
		Debug.Log ("return_State" + jd ["state"]);
		return_State = jd ["state"].ToString();
		return_Time = jd ["timeInterval"].ToString ();
		return_Act = jd ["act"].ToString ();
		// For ids 104, 126, 128 and 129 with state 1 or 3, the id is sent back, the 30-mode timer
		// restarts, and a positive timeInterval becomes the new interval; otherwise the old
		// interval stays. Other ids only update the return fields.
		switch(return_Id)
		{
			
		case "104":
			if (return_State.Equals ("1")||return_State.Equals ("3")) {
				UnityCallSDK.U3dCallSDK("104","104");
				bannerTimer30 = 0;
				if (float.Parse(return_Time) > 0 ) {
					bannerTime30 = float.Parse(return_Time);
				}
			}
			break;
			
		case "126":
			if (return_State.Equals ("1")||return_State.Equals ("3")) {
				UnityCallSDK.U3dCallSDK("126","126");
				bannerTimer30 = 0;
				if (float.Parse(return_Time) > 0 ) {
					bannerTime30 = float.Parse(return_Time);
				}
			}
			break;
			
		case "128":
			if (return_State.Equals ("1")||return_State.Equals ("3")) {
				UnityCallSDK.U3dCallSDK("128","128");
				bannerTimer30 = 0;
				if (float.Parse(return_Time) > 0 ) {
					bannerTime30 = float.Parse(return_Time);
				}
			}
			break;
			
		case "129":
			if (return_State.Equals ("1")||return_State.Equals ("3")) {
				UnityCallSDK.U3dCallSDK("129","129");
				bannerTimer30 = 0;
				if (float.Parse(return_Time) > 0 ) {
					bannerTime30 = float.Parse(return_Time);
				}
			}
			break;
		}

    }

	/// <summary>
	/// Calls the plug-in's getAndRe, which Update compares with bannerid, and returns an empty
	/// string on failure.
	/// </summary>
	public static string U3dCallSDKReturnid(string funcName,params object[] obj)
	{
        Debug.Log("向sdk发送新方法消息："+funcName);
		try
		{
			Debug.Log(funcName);
			if (U3dPlugin == null)
				U3dPlugin = new AndroidJavaClass(SDK_JAVA_CLASS);
			
			string param1 = "strNull";
			string param2 = "strNull";
			
			if (obj != null && obj.Length == 1) {
				param1 = obj[0].ToString();
			}else if (obj != null && obj.Length == 2) {
				param1 = obj[0].ToString();
				param2 = obj[1].ToString();
			}
			return U3dPlugin.CallStatic<string>("getAndRe",funcName,param1,param2);
		}
		catch (Exception e)
		{
			Debug.Log("not find func");
			return string.Empty;
		}
	}
	/// <summary>
	/// s must be numeric, because int.Parse runs before the switch. Reply 50 closes the UI without
	/// restoring volume, since only 51 to 99 restore it.
	/// </summary>
	public void SDKCallU3D(string s)
    {
		if(int.Parse(s)>50 && int.Parse(s)<100)
		{
			AudioListener.volume = 1;
		}
        Debug.Log("收到返回信息");
        switch (s)
        {
            case "50":
                _closeUI();
                break;

            case "51":
                _closeUI();
                break;

            case "52":
                _closeUI();
                break;

            case "53":
                _closeUI();
                break;

            case "54":
                _closeUI();
                break;

            case "55":
                _closeUI();
                break;

            case "56":
                _closeUI();
                break;

            case "57":
                _closeUI();
                break;

            case "58":
                _closeUI();
                break;
            // Reply 102 is answered by sending 109.
            case "102":
                U3dCallSDK("109","109");
                break;

			// Switches to the 60 mode and clears the 30-mode timer so it starts fresh when the
			// mode switches back.
			case "150":
				banner60 = true;
				banner30 = false;
				bannerTimer30 = 0;
				break;

			case "151":
				// Pauses only in the scene named game, through the object tagged gameManage.
				if(SceneManager.GetActiveScene().name == "game")
				{
					GameObject.FindGameObjectWithTag("gameManage").GetComponent<gameManage>().btnPause();
				}
				break;

            // Each banner id is checked in order, and a later match overwrites bannerid and the
            // intervals, so 129 wins over 104 when both qualify. Each expression calls the plug-in
            // again. Example reply "1,30,x,60": bannerid is set, bannerTime30 becomes 30 and
            // bannerTime60 becomes 60; field 2 is not read.
            case "801":
					if (U3dCallSDKReturnString("104","104").Split(",".ToCharArray())[0].Equals("1")||U3dCallSDKReturnString("104","104").Split(",".ToCharArray())[0].Equals("3")) {
						bannerid = "104";
						if (float.Parse(U3dCallSDKReturnString("104","104").Split(",".ToCharArray())[1]) > 0 )
						{
							bannerTime30 = float.Parse(U3dCallSDKReturnString("104","104").Split(",".ToCharArray())[1]);
						}else{
							// A non-positive field 1 turns the 30 mode off. Field 3 is still read
							// and must exist, or the index throws.
							banner30 =false;
						}
						bannerTime60 = float.Parse(U3dCallSDKReturnString("104","104").Split(",".ToCharArray())[3]);
					}
					if (U3dCallSDKReturnString("126","126").Split(",".ToCharArray())[0].Equals("1")||U3dCallSDKReturnString("126","126").Split(",".ToCharArray())[0].Equals("3")) {
						bannerid = "126";
						if (float.Parse(U3dCallSDKReturnString("126","126").Split(",".ToCharArray())[1]) > 0 )
						{
							bannerTime30 = float.Parse(U3dCallSDKReturnString("126","126").Split(",".ToCharArray())[1]);
						}else{
							banner30 =false;
						}
						bannerTime60 = float.Parse(U3dCallSDKReturnString("126","126").Split(",".ToCharArray())[3]);
					}
					if (U3dCallSDKReturnString("128","128").Split(",".ToCharArray())[0].Equals("1")||U3dCallSDKReturnString("128","128").Split(",".ToCharArray())[0].Equals("3")) {
						bannerid = "128";
						if (float.Parse(U3dCallSDKReturnString("128","128").Split(",".ToCharArray())[1]) > 0 ) 
						{
							bannerTime30 = float.Parse(U3dCallSDKReturnString("128","128").Split(",".ToCharArray())[1]);
						}else{
							banner30 =false;
						}
						bannerTime60 = float.Parse(U3dCallSDKReturnString("128","128").Split(",".ToCharArray())[3]);
					}
					if (U3dCallSDKReturnString("129","129").Split(",".ToCharArray())[0].Equals("1")||U3dCallSDKReturnString("129","129").Split(",".ToCharArray())[0].Equals("3")) {
						bannerid = "129";
						if (float.Parse(U3dCallSDKReturnString("129","129").Split(",".ToCharArray())[1]) > 0 )
						{
							bannerTime30 = float.Parse(U3dCallSDKReturnString("129","129").Split(",".ToCharArray())[1]);
						}else{
							banner30 =false;
						}
						bannerTime60 = float.Parse(U3dCallSDKReturnString("129","129").Split(",".ToCharArray())[3]);
					}
                    U3dCallSDK("500");//获取是否订阅中常规状态
                    U3dCallSDKForAD("103");//订阅banner
                    // Banner timing is switched on only after the intervals are in place, then the
                    // main scene loads.
                    finishInitialize = true;
                    SceneManager.LoadScene("main");
                break;
			// Requests the same status and loads main without reading banner intervals, so
			// finishInitialize keeps its current value.
			case "802":
                U3dCallSDK("500");//获取是否订阅中常规状态（票根订阅流程）
                SceneManager.LoadScene("main");
                break;
        }
    }
}
