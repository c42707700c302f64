/*
 * Runs a daily reward shop panel: the first button plays a video ad while the daily quota lasts,
 * and each ad raises the progress of all seven bundle buttons, which pay a fixed gold amount once
 * their target is reached. Progress and claim flags live in UserData and are mirrored in two cache
 * arrays that clicks and the UI read, so writes to one are paired with updates to the other. On
 * enable, the server time decides whether a new day has started, which refills the quota and
 * clears claimed bundles. A self-rescheduling loop redraws every button and counts down to
 * midnight.
 */
using CommonWorkFlow;
using CommonWorkFlow.FindPath;
using GameBasic;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FixShopLogical : MonoBehaviour
{

    /// <summary>
    /// Sprites by index: 0 is green (active), 1 is red (claimable) and 2 is grey (disabled); Awake
    /// reads all three, so at least three are needed.
    /// </summary>
    public Sprite[] SpriteArray;
    Button[] btnArray;
    Image[] btnImageArray;
    Text[] btnArrayTex;
    Text FreeGemCountText;
    /// <summary>
    /// Seconds left until the next midnight of the server time; UpdateAllTextState lowers it by one
    /// per call and formats it into TimeCValue.
    /// </summary>
    long SpanTimeValue;

    /// <summary>
    /// Entry k is the number of ads needed before bundle button k+1 can be claimed, and GemNum[k]
    /// is that button's gold reward.
    /// </summary>
    int[] ExchangeNumMax = new int[] { 1, 4, 10, 16, 32, 40, 84 };
    int[] GemNum = new int[] { 10, 30, 75, 160, 300, 450, 1000};
    /// <summary>
    /// Cached copies of the stored counters int_currentExChange_0 to _6; slot k is the progress of
    /// bundle button k+1.
    /// </summary>
    int[] userTempDataIndex = new int[7];
    /// <summary>
    /// Cached flags: slot 0 marks the ad quota as used up, and slot k (1 to 7) marks bundle button
    /// k as claimed, one position ahead of the counter slots.
    /// </summary>
    bool[] userTempDataBool = new bool[8];

    /// <summary>
    /// Countdown text for grey buttons; it stays empty until SpanTimeValue has been set from the
    /// server time.
    /// </summary>
    string TimeCValue=string.Empty;
    SpriteState greenState;
    SpriteState redState;
    SpriteState greyState;
    
    void Awake()
    {
        // Hierarchy order fixes the roles: the first button is the ad button and the next seven
        // are bundles, so at least eight buttons, each with a ButText child, must exist for Awake
        // to finish.
        btnArray = GetComponentsInChildren<Button>();
        btnArrayTex = new Text[btnArray.Length];
        btnImageArray = new Image[btnArray.Length];
        for (int i=0;i<btnArray.Length;i++)
        {
            btnArrayTex[i] = btnArray[i].transform.Find("ButText").GetComponent<Text>();
            btnImageArray[i] = btnArray[i].GetComponent<Image>();
        }
        btnArray[0].onClick.AddListener(() => {
            OnBtnClick(0);
        });
        btnArray[1].onClick.AddListener(() => {
            OnBtnClick(1);
        });
        btnArray[2].onClick.AddListener(() => {
            OnBtnClick(2);
        });
        btnArray[3].onClick.AddListener(() => {
            OnBtnClick(3);
        });
        btnArray[4].onClick.AddListener(() => {
            OnBtnClick(4);
        });
        btnArray[5].onClick.AddListener(() => {
            OnBtnClick(5);
        });
        btnArray[6].onClick.AddListener(() => {
            OnBtnClick(6);
        });
        btnArray[7].onClick.AddListener(() => {
            OnBtnClick(7);
        });
        // The free-ad count label is found as a sibling of the first button.
        FreeGemCountText = btnArray[0].transform.parent.Find("ItemDamage").GetComponent<Text>();
        // Each state uses one sprite for pressed, highlighted and disabled, so a button looks the
        // same in every interaction state.
        greenState = new SpriteState() { pressedSprite = SpriteArray[0], highlightedSprite = SpriteArray[0], disabledSprite = SpriteArray[0] };
        redState = new SpriteState() { pressedSprite = SpriteArray[1], highlightedSprite = SpriteArray[1], disabledSprite = SpriteArray[1] };
        greyState = new SpriteState() { pressedSprite = SpriteArray[2], highlightedSprite = SpriteArray[2], disabledSprite = SpriteArray[2] };
    }
    void Start()
    {
        // Start runs once, so the refresh loop is scheduled once; re-enabling the panel only
        // reloads data and re-requests the time.
        LoopRunTimeSpanInAll();
    }

    void OnEnable()
    {
        // Loads the caches first, so that CleanExchangeNum, which reads the flag cache, sees the
        // stored flags if the day has changed.
        RefreshData();
        GetComponent<WebRequestMonitor>().GetGMTUniversalTime(null, (data) => {
            // Seconds until the next midnight of the returned time, e.g. 22:15:10 gives 6290.
            SpanTimeValue = (long)(data.Date.AddDays(1) - data).TotalSeconds;
            // Date key with separators, so e.g. 2024-1-11 and 2024-11-1 differ.
            string localTimetemp =data.Year+"-"+data.Month+ "-"+data.Day;
            // The new key is saved here, so the reset runs at most once per server day.
            if (!UserData.instance.SaveDayStr.Equals(localTimetemp))
            {
                UserData.instance.SaveDayStr = localTimetemp;
                CleanExchangeNum();
            }
            // Reloads the caches, because CleanExchangeNum writes only to UserData.
            RefreshData();
        }, null);
    }

    void RefreshData()
    {
         // Copies all seven counters and eight flags from UserData into the caches that clicks and
         // redraws read.
         for (int i=0;i< userTempDataIndex.Length;i++)
        {
            userTempDataIndex[i] = GetIntData(i);
        }
        for (int i = 0; i < userTempDataBool.Length; i++)
        {
            userTempDataBool[i] = GetBoolData(i);
        }
    }

    void OnDisable()
    {
      
    }
    void OnBtnClick(int index)
    {
        GameMain.instance.PlayButtonAudio();
        // The pending action is cancelled and rescheduled under one key with a 0.25 s delay, so a
        // quick second click replaces the first instead of queuing another.
        GameMain.instance.mLogicScheduler.UnSchedule("AddExchangeNum");
        GameMain.instance.mLogicScheduler.Schedule(() => {
            if (index == 0)
            {
                // An ad counts only while the day's quota lasts.
                if (UserData.instance.currentAdsTime > 0)
                {
                    UnityADSClass.m_Instance.NewShowVideoADS(() => {
                        AddExchangeNum();
                    });
                }
            }
            else
            {
                // A bundle is claimed, and its gems paid, only when its target is met and it is not
                // claimed yet.
                if (!userTempDataBool[index] && userTempDataIndex[index-1] >= ExchangeNumMax[index-1])
                {
                    // Setting the cached flag makes the claim condition false, so a second click
                    // pays nothing; SetBoolData stores the flag in UserData.
                    userTempDataBool[index] = true;
                    SetBoolData(index, true);
               
                    // The animation data uses the balance before the award: for example, 500 gold
                    // and bundle button 2 (GemNum[1] = 30) animate from 500 to 530, and the
                    // balance is raised only after this.
                    GameMain.uiMain._CollectMask.SaveGameGoldLerpData(UserData.instance.gameGold, UserData.instance.gameGold + GemNum[index - 1], GemNum[index - 1]);
                    GameMain.uiMain._CollectMask.OpenPanel(2);
                    UserData.instance.gameGold += GemNum[index - 1];
                }
            }
        }, 0.25f, "AddExchangeNum");
    }

    void LoopRunTimeSpanInAll()
    {
        // Each call lowers SpanTimeValue by one, which the countdown treats as one second, so the
        // delay of 1 here sets the countdown's pace.
        UpdateAllTextState();
        GameMain.instance.mLogicScheduler.Schedule(LoopRunTimeSpanInAll, 1, "LoopRunTimeSpanInAll");
    }


    #region 本地存储数据
    /// <summary>
    /// Maps counter index 0 to 6 onto UserData's int_currentExChange fields; other indexes change
    /// nothing.
    /// </summary>
    void SetIntData(int index, int num)
    {
        switch (index)
        {
            case 0:
                UserData.instance.int_currentExChange_0 = num;
                break;
            case 1:
                UserData.instance.int_currentExChange_1 = num;
                break;
            case 2:
                UserData.instance.int_currentExChange_2 = num;
                break;
            case 3:
                UserData.instance.int_currentExChange_3 = num;
                break;
            case 4:
                UserData.instance.int_currentExChange_4 = num;
                break;
            case 5:
                UserData.instance.int_currentExChange_5 = num;
                break;
            case 6:
                UserData.instance.int_currentExChange_6 = num;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 增加当前数据
    /// </summary>
    void AddIntData(int index, int num)
    {
        // Adds to the same field that SetIntData writes; out-of-range indexes change nothing.
        switch (index)
        {
            case 0:
                UserData.instance.int_currentExChange_0 += num;
                break;
            case 1:
                UserData.instance.int_currentExChange_1 += num;
                break;
            case 2:
                UserData.instance.int_currentExChange_2 += num;
                break;
            case 3:
                UserData.instance.int_currentExChange_3 += num;
                break;
            case 4:
                UserData.instance.int_currentExChange_4 += num;
                break;
            case 5:
                UserData.instance.int_currentExChange_5 += num;
                break;
            case 6:
                UserData.instance.int_currentExChange_6 += num;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 获得数据
    /// </summary>
    int GetIntData(int index)
    {
        // Any index outside 0 to 6 returns 0.
        int num=0;
        switch (index)
        {
            case 0:
                num = UserData.instance.int_currentExChange_0;
                break;
            case 1:
                num = UserData.instance.int_currentExChange_1;
                break;
            case 2:
                num = UserData.instance.int_currentExChange_2;
                break;
            case 3:
                num = UserData.instance.int_currentExChange_3;
                break;
            case 4:
                num = UserData.instance.int_currentExChange_4;
                break;
            case 5:
                num = UserData.instance.int_currentExChange_5;
                break;
            case 6:
                num = UserData.instance.int_currentExChange_6;
                break;
            default:
                break;
        }
        return num;
    }
    /// <summary>
    /// /获得数据
    /// </summary>
    bool GetBoolData(int index)
    {
        // Index 0 reads the ad-quota flag and index k reads bool_currentExChange_{k-1};
        // out-of-range indexes give false.
        bool bool_Data = false;
        switch (index)
        {
            case 0:
                bool_Data = UserData.instance.bool_currentAdsTimeMax;
                break;
            case 1:
                bool_Data = UserData.instance.bool_currentExChange_0;
                break;
            case 2:
                bool_Data = UserData.instance.bool_currentExChange_1;
                break;
            case 3:
                bool_Data = UserData.instance.bool_currentExChange_2;
                break;
            case 4:
                bool_Data = UserData.instance.bool_currentExChange_3;
                break;
            case 5:
                bool_Data = UserData.instance.bool_currentExChange_4;
                break;
            case 6:
                bool_Data = UserData.instance.bool_currentExChange_5;
                break;
            case 7:
                bool_Data = UserData.instance.bool_currentExChange_6;
                break;
            default:
                break;
        }
        return bool_Data;
    }
    /// <summary>
    /// 设置是否领取完毕
    /// </summary>
    void SetBoolData(int index, bool act)
    {
        // Uses the same mapping as GetBoolData, so bundle button k's claim is stored in
        // bool_currentExChange_{k-1}.
        switch (index)
        {
            case 0:
                UserData.instance.bool_currentAdsTimeMax = act;
                break;
            case 1:
                UserData.instance.bool_currentExChange_0 = act;
                break;
            case 2:
                UserData.instance.bool_currentExChange_1 = act;
                break;
            case 3:
                UserData.instance.bool_currentExChange_2 = act;
                break;
            case 4:
                UserData.instance.bool_currentExChange_3 = act;
                break;
            case 5:
                UserData.instance.bool_currentExChange_4 = act;
                break;
            case 6:
                UserData.instance.bool_currentExChange_5 = act;
                break;
            case 7:
                UserData.instance.bool_currentExChange_6 = act;
                break;
            default:
                break;
        }
    }
    #endregion

    void AddExchangeNum()
    {
        // One watched ad adds one to every bundle counter at once: the first ad meets button 1's
        // target of 1 and moves button 2 to 1/4.
        for (int i = 0; i < userTempDataIndex.Length; i++)
        {
            AddIntData(i, 1);
            userTempDataIndex[i] = GetIntData(i);
        }
        // The quota is clamped at zero, and the used-up flag is set in both the cache and UserData
        // when it runs out.
        UserData.instance.currentAdsTime--;
        if (UserData.instance.currentAdsTime <= 0)
        {
            UserData.instance.currentAdsTime = 0;
            userTempDataBool[0] = UserData.instance.bool_currentAdsTimeMax = true;          
        }
    }

    void CleanExchangeNum()
    {
        // Refills the ad quota from its maximum, then clears each flag that is set according to
        // the cache.
        UserData.instance.currentAdsTime = UserData.instance.currentAdsTimeMax;
        for (int i=0;i< userTempDataBool.Length;i++)
        {
            if (userTempDataBool[i])
            {
                SetBoolData(i, false);
                // Slot 0 is the ad flag and has no counter; clearing bundle flag k zeroes counter
                // k-1, while counters of unclaimed bundles keep their progress into the new day.
                if (i != 0)
                {
                    SetIntData(i-1, 0);
                }          
            }
        }
    }

    void UpdateAllTextState()
    {
        if (SpanTimeValue > 0)
        {
            SpanTimeValue--;
            System.TimeSpan timeSpan = System.TimeSpan.FromSeconds(SpanTimeValue);
            // No zero padding is added: SpanTimeValue 6290 becomes 6289 and shows 1:44:49, and
            // 3725 shows 1:2:5.
            TimeCValue = timeSpan.Hours + ":" + timeSpan.Minutes + ":" + timeSpan.Seconds;
            // At midnight the server time is asked again, so the new day's reset runs while the
            // panel stays open.
            if (SpanTimeValue == 0)
            {
                OnEnable();
            }
        }

        //第一个按钮特殊对待
        if (UserData.instance.currentAdsTime <= 0)
        {
            // With the quota used up, the ad button is greyed out and shows the countdown to the
            // reset in place of its label.
            btnArray[0].spriteState = greyState;
            btnImageArray[0].sprite = SpriteArray[2];
            btnArray[0].interactable = false;
            btnArrayTex[0].text = TimeCValue;
        }
        else
        {
            btnArray[0].spriteState = greenState;
            btnImageArray[0].sprite = SpriteArray[0];
            btnArray[0].interactable = true;
            btnArrayTex[0].text = "观看";
        }
        // This check runs after the quota branch, so a missing video ad overrides the green state,
        // keeping the 观看 label rather than the countdown.
        if (!UnityADSClass.m_Instance.m_HasVideoADS)
        {
            btnArray[0].spriteState = greyState;
            btnImageArray[0].sprite = SpriteArray[2];
            btnArray[0].interactable = false;
            btnArrayTex[0].text = "观看";
        }
        // Bundle buttons have three states: target met and unclaimed is red and clickable, claimed
        // is grey with the countdown, and otherwise grey with progress such as 3/10.
        for (int i = 1; i < btnArrayTex.Length; i++)
        {
            if (userTempDataIndex[i-1] >= ExchangeNumMax[i-1])
            {
                if (!userTempDataBool[i])
                {
                    btnArrayTex[i].text = "领取";
                    btnArray[i].interactable = true;
                    btnArray[i].spriteState= redState;
                    btnImageArray[i].sprite = SpriteArray[1];
                }
                else
                {
                    btnArrayTex[i].text = TimeCValue;
                    btnArray[i].interactable = false;
                    btnArray[i].spriteState= greyState;
                    btnImageArray[i].sprite = SpriteArray[2];
                }
            }
            else
            {
                btnArray[i].interactable = false;
                btnArray[i].spriteState = greyState;
                btnImageArray[i].sprite = SpriteArray[2];
                btnArrayTex[i].text = userTempDataIndex[i-1] + "/"+ ExchangeNumMax[i-1];
            }
        }
        // Shows the remaining ad count followed by the 次 suffix.
        FreeGemCountText.text= UserData.instance.currentAdsTime.ToString() + "次";

    }
}
