using System;
using CommonWorkFlow;
using GameBasic;
using UnityEngine;

/// <summary>
/// Made by GameController once the tables are read: loads the save, holds the language, the ball
/// prefab and the scheduler, and runs down the timed boosters each frame.
/// </summary>
public class GameMain : MonoBehaviour
{
    public const string RES_BALLBODY_PATH = "Prefabs/BallBody";
    /// <summary>一分钟</summary>
    public const float ONE_MINUTE = 60f;

    public static GameMain instance;
    public static UIMain uiMain;
    public static WorldRoot worldRoot;

    public GameLanguage _CurrentGameLanguage;
    /// <summary>球的Prefab</summary>
    public BallBody _BallBody;
    /// <summary>
    /// Gold shown on top, mantissa and tier
    /// </summary>
    public float _CurrentGold;
    public int _CurrentGoldIndex;

    public LogicScheduler mLogicScheduler = new LogicScheduler();
    /// <summary>
    /// Whether an ad level-up offer may appear; an offer clears it, and m_OneMinAction sets it again
    /// one minute later
    /// </summary>
    public bool m_BallADSFreeLevelUp = true;
    public TimedAction m_OneMinAction;

    void Awake()
    {
        instance = this;
        UserData.Init();
        _CurrentGameLanguage = (GameLanguage)UserData.instance.currentGameLanguage;
        _BallBody = Resources.Load<BallBody>(RES_BALLBODY_PATH);
        m_OneMinAction = new TimedAction(() =>
        {
            m_BallADSFreeLevelUp = true;
        }, ONE_MINUTE, 0f);
        UserData.instance.ContrastSubscription();
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        UserData userdata = UserData.instance;
        mLogicScheduler.Update();
        m_OneMinAction.Update();

        if (userdata.AutoATKTime > 0)
        {
            userdata.AutoATKTime -= deltaTime;
            if (userdata.AutoATKTime <= 0)
            {
                userdata.AutoATKTime = 0;
                worldRoot.AutoTap(false);
            }
        }
        if (userdata.PowerDoubleTime > 0)
        {
            userdata.PowerDoubleTime -= deltaTime;
            if (userdata.PowerDoubleTime <= 0)
            {
                userdata.PowerDoubleTime = 0;
                userdata.temporaryMultiple = 0;
                uiMain.UpdateMultiplePanel();
            }
        }
        if (userdata.m_InComeDelay > 0)
        {
            userdata.m_InComeDelay -= deltaTime;
            UIBottomPanel boosters = uiMain.GetBoostersPanel();
            UIBottomPanelItem income = boosters.m_Income;
            if (userdata.m_InComeDelay > 0)
            {
                income.m_ItemBut_Text.text = FloatInHMS(userdata.m_InComeDelay);
                income.m_ItemBut_Text.color = boosters.m_ButtonDisColor;
                income.m_ItemBut_ADSImage.color = boosters.m_ButtonDisColor;
                income.m_ItemButton.interactable = false;
            }
            else
            {
                userdata.m_InComeDelay = 0;
                income.m_ItemBut_Text.text = GetGameLanguageText("Boost");
                income.m_ItemBut_Text.color = income.m_TextColor;
                income.m_ItemBut_ADSImage.color = income.m_TextColor;
                income.m_ItemButton.interactable = UnityADSClass.m_Instance.m_HasVideoADS;
            }
        }
        // The free diamonds refill whenever the refill time stands at 0.
        bool refill = false;
        if (userdata.freeRefreshTime > 0)
        {
            userdata.freeRefreshTime -= deltaTime;
            refill = userdata.freeRefreshTime <= 0;
        }
        if (userdata.freeRefreshTime <= 0)
        {
            userdata.freeRefreshTime = 0;
            userdata.currentfreeCount = userdata.freeCount;
        }
        if (refill)
        {
            // The shop's free diamond follows its click handler's rule again.
            uiMain.m_BottomPanels[3].m_FreeGameGoldItem.m_ItemButton.interactable = userdata.currentfreeCount > 0 ? UnityADSClass.m_Instance.m_HasVideoADS : false;
        }
    }

    void OnApplicationQuit()
    {
        UserData.instance.Save();
    }

    /// <summary>
    /// 是否可以看广告免费升级
    /// </summary>
    public bool BallADSFreeLevelUp()
    {
        return m_BallADSFreeLevelUp && UnityADSClass.m_Instance.m_HasVideoADS;
    }

    public void PlayButtonAudio()
    {
        if (UserData.instance.audio)
        {
            GameController.instance.m_AudioSource.Play();
        }
    }

    /// <summary>
    /// 多语种文字, in the current language
    /// </summary>
    public string GetGameLanguageText(string id)
    {
        GameLanguageData data = GameResInfo.instance.GameLanguageDataDIC[id];
        switch (_CurrentGameLanguage)
        {
            case GameLanguage.Cn:
                return data.Cn;
            case GameLanguage.Hk:
                return data.Hk;
            case GameLanguage.Jp:
                return data.Jp;
            case GameLanguage.Kr:
                return data.Kr;
            case GameLanguage.FR:
                return data.FR;
            case GameLanguage.GE:
                return data.GE;
            case GameLanguage.rs:
                return data.rs;
        }
        return data.En;
    }

    public string GetSwtichAuidoText(bool on)
    {
        return GetGameLanguageText(on ? "AudioOn" : "AudioOff");
    }

    public string GetBallName(int index)
    {
        return GetGameLanguageText("RocketBall_" + index);
    }

    public string GetBigBallName(int index)
    {
        return GetGameLanguageText("BigRocket_" + index);
    }

    /// <summary>
    /// Mantissa and unit, e.g. 2.5 at tier 2 gives "2.5M"
    /// </summary>
    public string GetCompanyStr(float num, int index)
    {
        return num.ToString("0.##") + GameResInfo.instance.CompanyData[index].company;
    }

    /// <summary>
    /// Seconds as hours:minutes:seconds, e.g. 3725 gives "01:02:05"
    /// </summary>
    public string FloatInHMS(float seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds((int)seconds);
        return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    /// <summary>
    /// The band of ten levels that level falls in, e.g. 23 gives "21-30"
    /// </summary>
    public string GetLevelInterval(int level)
    {
        int start = (level - 1) / 10 * 10 + 1;
        return start + "-" + (start + 9);
    }
}
