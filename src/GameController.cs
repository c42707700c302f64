/*
 * Sets up the game at scene start. Awake takes the static instance only if it is still null, loads
 * the ad configuration, creates a GameMain object with persisted and resource data if none exists,
 * caps the frame rate at 60 and calls IsReay on the Android activity. Start starts analytics only
 * when the ad configuration enables it, tags the player as new or returning by comparing stored
 * dates with today's China date, resets the daily ad counters on a new day, and loads the sprite
 * atlas. Update averages frame timing over showTime seconds while m_ShowFPS is on.
 */
using CommonWorkFlow;
using GameAnalyticsSDK;
using System;
using UnityEngine;
using UnityEngine.UI;
using CommonWorkFlow.FindPath;
public class GameController : MonoBehaviour
{

    public static GameController instance;

    public Purchaser m_Purchaser;
    public bool m_EditTest;
    public GameLanguage m_CurrentGameLanguage = GameLanguage.En;
    public AudioSource m_AudioSource;
    public AudioSource audioSourceBGM;

    public DateTime m_NetWorkeTime;
    private string m_NetWorkeTimeURL = "http://cgi.im.qq.com/cgi-bin/cgi_svrtime";

    [Header("PPTextureManage")]
    public PPTextureManage m_PPTextureManage;

    [Header("UnityADS")]
    public UnityADSClass m_ADSClass;

    [Header("Canvas")]
    public Canvas m_MainCanvas;

    [Header("FPS")]
    public bool m_ShowFPS;

    public float showTime = 1.0f;
    private int count = 0;

    private float deltaTime = 0.0f;

    UserData userdata;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        UnityADSClass.GetConfigParam();

        if (GameMain.instance == null)
        {
            GamePersist.Init();
            GameResInfo.Init();

            new GameObject("GameMain", typeof(GameMain));
        }

        Application.targetFrameRate = 60;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        jo.Call("IsReay");
    }

    // Use this for initialization
    void Start()
    {
        if (UnityADSClass.m_Instance.IsUseUmeng())
            Umeng.Analytics.StartWithAppKeyAndChannelId(UnityADSClass.m_Instance.GetUmengAppKey(), UnityADSClass.m_Instance.GetUmengChannel());

        userdata = UserData.instance;

        // Keeps only the first whitespace-separated token of the DateTime string, its date part,
        // so it can match date-only strings stored in the same format.
        string nowTime = GameBasic.TimeOut.GetNowChinaTime().ToString().Split()[0];

        DeBug.LogError("Now ChinaTime : "+ nowTime+"_____UserSaveTime : "+ userdata.m_FirstGameTime) ;

        // A first-play date equal to today marks a new player in custom dimension 01.
        if (string.Equals(userdata.m_FirstGameTime, nowTime))
        {
            GameAnalytics.SetCustomDimension01("NewType");
            DeBug.LogError("NewType");
        }
        else
        {
            GameAnalytics.SetCustomDimension01("OldType");
            DeBug.LogError("OldType");
        }

        // The first token of version is compared with today's date; any other day re-enables
        // m_CanApperNoADS and zeroes m_PlayADSCount.
        string tempUserTime = userdata.version.Split()[0];
        DeBug.LogError("TempUserTime" + tempUserTime + "___Now ChinaTime : " + nowTime);
        if (!string.Equals(tempUserTime,nowTime))
        {
            UserData.instance.m_CanApperNoADS = true;
            UserData.instance.m_PlayADSCount = 0;
        }
        if (UnityADSClass.m_Instance.IsUseGameAnalytics())
            GameAnalytics.Initialize(UnityADSClass.m_Instance.GetGameAnalyticsGamekey(), UnityADSClass.m_Instance.GetGameAnalyticsSecretkey());

        m_PPTextureManage.LoadAtlasSprite("Textures/Packer");
    }

    // Update is called once per frame
    void Update()
    {
        if (m_ShowFPS)
        {
            count++;
            deltaTime += Time.deltaTime;
            if (deltaTime >= showTime)
            {
                // Averages over the window: 30 frames in 0.5 s give 60 FPS and 16.7 ms per frame.
                float fps = count / deltaTime;
                float ms = deltaTime * 1000.0f / count;
                string text = string.Format("Delay：{0:0.0} ms; FPS: {1:0.}", ms, fps);
                count = 0;
                deltaTime = 0.0f;

                if (GameMain.instance != null && GameMain.uiMain != null)
                    GameMain.uiMain.m_FPSPanle.text = text;
            }

        }

    }

    /// <summary> 设计事件 </summary>
    public void GADesignEvent(string Label,float value=-1)
    {
        // -1 means no value, so a real value of -1 is sent as an event without a value.
        if (value != -1)
            GameAnalytics.NewDesignEvent(Label, value);
        else
            GameAnalytics.NewDesignEvent(Label);
    }
    /// <summary> 无网络状态 </summary>
    public bool NotNetWork()
    {
        // True only when Unity reports no reachable network at all.
        return Application.internetReachability == NetworkReachability.NotReachable;
    }

    public Sprite GetBoosters_Shop_Setting_Sprite(string spritename)
    {
        return m_PPTextureManage.LoadAtlasSprite("Textures/Packer/Boosters_Shop_SettingImage", spritename);
    }

    public Sprite GetBall_Prestige_Sprite(string spritename)
    {
        return m_PPTextureManage.LoadAtlasSprite("Textures/Packer/RocketPacker", spritename);
    }
}
