/*
 * Keeps one player's save record as a serializable class whose public fields are written to a
 * per-user JSON file and read back with Unity's JsonUtility. Init calls Load, which reads the file
 * through a PersistTask, or builds a fresh record with CreateNewUser and writes it when none can
 * be produced. The result goes in the static instance, and most members read and change that
 * shared record rather than this. Other members rebuild state for a new run, turn the subscription
 * on or off against a stored start time, and work out discounted upgrade costs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

[Serializable]
public class UserData
{
    public const string DEFAULT_USER = "DefaultUser";
    /// <summary>
    /// Shared record set by Init; it must be assigned before any member that reads
    /// UserData.instance is called, or those reads fail on null.
    /// </summary>
    public static UserData instance;

    //切换账号保留
    public string m_FirstGameTime;
    public bool m_CanApperNoADS;
    public int m_PlayADSCount;
    public int m_SupplyTankRewardIndex;
    public float m_SupplyTankRewardTime;
    public int m_SubscriptionType;
    public bool m_IsSubscription;
    public string m_SubscriptionVersion;
    public int m_SubscriptionMultiple;
    public int m_SubscriptionOpenTime;
    public string version;
    public int m_FirstDay;



    /// <summary>
    /// Large numbers are stored in two fields, a float value and an int magnitude index, here and
    /// in every pair named X and XIndex below; the two must always be changed together.
    /// </summary>
    public float _TotalDamage;  //伤害总数 正常值  
    public int _TotalDamageIndex;  //伤害总数 数量级  


    public bool adoptTips;//小贴士显示次数总开关
    public int adoptTipsIndex;//小贴士显示次数
    public int m_PrestigeTipsIndex;


    public bool InGetEvaluat;//判断用户是否点击过评论
    public bool InGooglePlay;//测试用 用户是否点击前往谷歌商店评价按钮
    public int gameTime;//游戏时间
    public int levelTime;//转生T数
    public int EvaluateBoolIndex;

    public bool removeADS;//移除广告;
    public int gameGold;



    public int currentfreeCount;
    public float freeRefreshTime;


    public float gold;//当前游戏币
    public int goldIndex;//游戏币数量级
    public int currentMultiple;//当前翻倍倍数
    public int temporaryMultiple;//临时免费翻倍倍数

    public int m_DashboardRewardIndex;//每日看广告领取的钻石数量 索引

    public int TurntableCount;//转盘倍数
    public float TurntableDelay;//转盘倍数延时
    public bool IsPlayTurntableADS;


    public float AutoATKTime;//自动攻击持续

    public float PowerDoubleTime;//威力翻倍持续

    public float SpeedDoubleTime;//速度翻倍持续

    public float RevenueDoubleTime;//收益翻倍持续


    public float currentCollect;
    public int currentCollectIndex;
    public float m_InComeDelay;
    

    public int m_BossLevel;
    public bool m_IsBossLevel;
    public float m_BossHP;
    public int m_BossHPIndex;
    

    public int currentSquareHPIndex;
    public int int_currentExChange_0;
    public int int_currentExChange_1;
    public int int_currentExChange_2;
    public int int_currentExChange_3;
    public int int_currentExChange_4;
    public int int_currentExChange_5;
    public int int_currentExChange_6;
    public bool bool_currentAdsTimeMax;
    public bool bool_currentExChange_0;
    public bool bool_currentExChange_1;
    public bool bool_currentExChange_2;
    public bool bool_currentExChange_3;
    public bool bool_currentExChange_4;
    public bool bool_currentExChange_5;
    public bool bool_currentExChange_6;

    


    /// <summary>
    /// These initial values hold for a record made with new UserData(); CreateNewUser sets several
    /// of them again explicitly.
    /// </summary>
    public bool firstGame = true;
    public string userID = DEFAULT_USER;
    public bool audio = true;
    public int currentGameLanguage = (int)LanguageType.En;

    public int freeCount = 10;

    public int TurntablePower = 1;

    public int level = 1;//判断当前难度
    public int m_LockLevel = 1;//解锁等级提示的~1个
 
    public float currentSquareHP = 7;
    
    public int currentClickLevel = 1;


   
    public float _SquareTotalHP;
    public int _SquareTotalHPIndex;

    public float _CurrentHitDamage;
    public int _CurrentHitDamageIndex;

    public string SaveDayStr = string.Empty;

    public int currentAdsTime = 10; //每日观看广告数量
    public int currentAdsTimeMax = 10; //每日观看广告最大数量


    /// <summary>
    /// The six ball lists are parallel: entry i of each describes the same ball, and they are
    /// filled together with one entry per BallBodyData row, so they must keep equal lengths.
    /// </summary>
    public List<bool> unlockBall = new List<bool>();                //是否解锁
    public List<float> currentBallDamage = new List<float>();       //物理攻击力数量级   数量级     
    public List<int> currentBallLevel = new List<int>();            //当前等级 数量级      
    public List<float> currentBallCost = new List<float>();         //升级需要的钱      数量级
    public List<int> currentBallDamageIndex = new List<int>();      //物理攻击力数量级索引     
    public List<int> currentBallCostIndex = new List<int>();        //升级需要的钱数量级   索引 


    /// <summary>
    /// Parallel lists for big balls, filled one entry per BigBallBodyData row; GetPrestigeCount
    /// counts the false entries of unlockBigBall.
    /// </summary>
    public List<bool> unlockBigBall = new List<bool>();             //是否解锁
    public List<float> currentBigBallDamage = new List<float>();    //物理攻击力数量级 数量级     
    public List<int> currentBigBallLevel = new List<int>();         //当前等级 数量级   
    public List<float> currentBigBallCost = new List<float>();      //升级需要的钱   数量级
    public List<int> currentBigBallDamageIndex = new List<int>();   //物理攻击力数量级索引    
    public List<int> currentBigBallCostIndex = new List<int>();     //升级需要的钱数量级索引 


	/// <summary>
	/// Both lists hold 16 entries after Init or CreateNewUser, one value and one magnitude index
	/// per slot.
	/// </summary>
	public List<float> currentSquareHPList = new List<float>();       
	public List<int> currentSquareHPIndexList = new List<int>();



    public UserData()
    {
        
    }

    public static void Init()
	{
        // Load never returns null: it either parses the file, builds a new user, or rethrows when
        // an existing file can't be read.
        instance = Load();

        // freeCount is reset to 10 on every start, whatever value was saved.
        instance.freeCount = 10;

        // Each list is filled only when it is empty itself, so an empty list gets 16 copies of the
        // scalar value while a list that already has entries is left as it is.
        if (instance.currentSquareHPList.Count == 0 || instance.currentSquareHPIndexList.Count == 0)
		{
            for (int i = 0; i < 16; i++)
            {
                if (instance.currentSquareHPList.Count == 0)
                {
                    instance.currentSquareHPList.Add(instance.currentSquareHP);
                }

                if (instance.currentSquareHPIndexList.Count == 0)
                {
                    instance.currentSquareHPIndexList.Add(instance.currentSquareHPIndex);
                }
            }
        }

    }

    /// <summary>
    /// Counts the false entries of unlockBigBall; for example [false, true, false] gives 2, and an
    /// empty list gives 0.
    /// </summary>
    public int GetPrestigeCount()
    {
        int prestigeCount = 0;
        for (int i = 0; i < unlockBigBall.Count; i++)
        {
            if (!unlockBigBall[i])
            {
                prestigeCount++;
            }
        }

        return prestigeCount;
    }

    /// <summary>
    /// Hands the write to the task's Submit and returns the task so the caller can follow it; Save
    /// below runs the same task through Execute instead.
    /// </summary>
    public PersistTask SaveAsync()
    {
        // The JSON is produced while the task is built, so changes made to the fields after this
        // line are not part of this write.
        var task = CreateSaveTask(this);
        task.Submit();
        return task;
    }

    public void Save()
    {
        var task = CreateSaveTask(this);
        task.Execute();
    }

    public static UserData Load(string userID = DEFAULT_USER)
    {
        UserData userData = null;
        try
        {
            var task = CreateLoadTask(userID);
            task.Execute();
            // If the file is found but JsonUtility returns null, the code below treats it like a
            // missing save.
            userData = JsonUtility.FromJson<UserData>(task.data);
        }
        catch
        {
            Debug.Log(typeof(UserData) + ": Error occur while loading UserData");
            // A save that is there but can't be read or parsed is not written over.
            if (File.Exists(GetSavePath(userID)))
            {
                throw;
            }
        }
        // Covers a missing save and a null result. A fresh record is then written through
        // SaveAsync.
        if (userData == null)
        {
            Debug.Log(typeof(UserData) + ": Create new UserData");
            userData = CreateNewUser();
            userData.SaveAsync();
        }

        return userData;
    }

    /// <summary>
    /// Builds a read task with no payload; the caller runs it and reads the text from task.data.
    /// </summary>
    public static PersistTask CreateLoadTask(string userID = DEFAULT_USER)
    {
        return new PersistTask(PersistTask.Type.Read, GetSavePath(userID), null);
    }

    public static PersistTask CreateSaveTask(UserData userData)
    {
        // Pretty-printed JSON, written to the path of the record's own userID, so changing userID
        // first moves where the save goes.
        return new PersistTask(PersistTask.Type.Write, GetSavePath(userData.userID), JsonUtility.ToJson(userData, true));
    }

    /// <summary>
    /// Only builds the delete task; nothing is removed until the caller runs it.
    /// </summary>
    public static PersistTask DeleteUserData(string userID = DEFAULT_USER)
    {
        return new PersistTask(PersistTask.Type.Delete, GetSavePath(userID), null);
    }


    public static string GetSavePath(string userID = DEFAULT_USER)
    {
        // The file name is the user ID plus ".json", for example "DefaultUser.json", resolved to a
        // full path by GamePersist.GetSavePath.
        return GamePersist.GetSavePath(userID + ".json");
    }

    /// <summary>
    /// Builds a full starting record: the scalar fields are set, the ball and big-ball lists are
    /// seeded from GameResInfo tables, and the square HP lists get 16 slots. GameResInfo.instance
    /// must already be loaded.
    /// </summary>
    public static UserData CreateNewUser()//新玩家 生成存档
    {

        

        UserData userData = new UserData();
        // The two fields below are grouped with those marked to be kept when the account is
        // switched.
        GameResInfo resData = GameResInfo.instance;
        //切换账号保留

        userData.m_FirstGameTime = DateTime.Now.ToUniversalTime().AddHours(8).ToString().Split()[0];
        userData.m_CanApperNoADS = true;
        userData.m_PlayADSCount = 0;
        userData.m_SupplyTankRewardIndex = 0;
        userData.m_SupplyTankRewardTime = 0;
        userData.m_IsSubscription = false;
        userData.m_SubscriptionMultiple = 0;
        userData.m_SubscriptionOpenTime = 0;
        // This string is later parsed back by Convert.ToDateTime in ContrastSubscription, so its
        // format must stay readable by that parse.
        userData.m_SubscriptionVersion = DateTime.Now.ToString();
        // Used as the key into SubscriptionDataDIC in ContrastSubscription, so an entry for 8 must
        // exist there.
        userData.m_SubscriptionType = 8;
        userData.version = DateTime.Now.ToString();



        userData.EvaluateBoolIndex = 0;
        userData.gameTime = 0;
        userData.levelTime = 0;
        userData.adoptTips = true;
        userData.m_PrestigeTipsIndex = 0;
        userData.audio = true;
        userData.removeADS = false;
        userData.InGetEvaluat = false;
        userData.gameGold = 0;
        userData.freeCount = 10;
        userData.currentfreeCount = 0;
        userData.freeRefreshTime = 0;
        userData.gold = 0;
        userData.AutoATKTime = 0;
        userData.SpeedDoubleTime = 0;
        userData.RevenueDoubleTime = 0;
        userData.currentMultiple = 0;
        userData.temporaryMultiple = 0;
        userData.TurntablePower = 1;
        userData.m_DashboardRewardIndex = 0;
        userData.TurntableCount = 0;
        userData.IsPlayTurntableADS = false;
        userData.TurntableDelay = 0;
        userData.currentCollect = 0;
        userData.level = 1;
        userData.m_BossLevel = 0;
        userData.m_IsBossLevel = false;
        userData.m_BossHP = 0;
        userData.m_BossHPIndex = 0;
        userData.currentSquareHP = 7;
        userData.currentClickLevel = 1;
        userData.m_InComeDelay = 0;


        // Lock state, damage and cost come from the table row, while every level starts at 1.
        for (int i = 0; i < resData.BallBodyData.Count; i++)
        {
            userData.unlockBall.Add(resData.BallBodyData[i].islock);
            userData.currentBallDamage.Add(resData.BallBodyData[i].damage);
            userData.currentBallDamageIndex.Add(resData.BallBodyData[i].damageindex);
            userData.currentBallLevel.Add(1);
            userData.currentBallCost.Add(resData.BallBodyData[i].cost);
            userData.currentBallCostIndex.Add(resData.BallBodyData[i].costindex);
        }

        for (int i = 0; i < resData.BigBallBodyData.Count; i++)
        {
            userData.unlockBigBall.Add(resData.BigBallBodyData[i].islock);
            userData.currentBigBallLevel.Add(1);
            userData.currentBigBallDamage.Add(resData.BigBallBodyData[i].damage);
            userData.currentBigBallDamageIndex.Add(resData.BigBallBodyData[i].damageindex);
            userData.currentBigBallCost.Add(resData.BigBallBodyData[i].cost);
            userData.currentBigBallCostIndex.Add(resData.BigBallBodyData[i].costindex);
        }

		for (int i = 0; i < 16; i++)
		{
            // Each of the 16 slots starts at value 7 with magnitude index 0, the same as the
            // currentSquareHP default.
            userData.currentSquareHPList.Add(7);
            userData.currentSquareHPIndexList.Add(0);
        }


		// Worked example: with two false big-ball entries and level 1 this gives (2+1)*1000+1 =
		// 3001, which is passed to Umeng's GA.SetUserLevel.
		int userLevel = (userData.GetPrestigeCount()+1) * 1000 + userData.level;
		Umeng.GA.SetUserLevel(userLevel);
		return userData;
    }
	#region GetUserData
	/// <summary>
	/// Brings an older record up to the current big-ball table: each parallel list that is shorter
	/// than BigBallBodyData gets one table-based entry appended per pass. It works on
	/// UserData.instance, so Init must have run.
	/// </summary>
	private static void SetOldUserData()
	{
        UserData userData = UserData.instance;
        GameResInfo resData = GameResInfo.instance;

        for (int i = 0; i < resData.BigBallBodyData.Count; i++)
        {
            if (userData.unlockBigBall.Count < resData.BigBallBodyData.Count)
            {
                userData.unlockBigBall.Add(resData.BigBallBodyData[i].islock);
            }

            if (userData.currentBigBallLevel.Count < resData.BigBallBodyData.Count)
            {
                userData.currentBigBallLevel.Add(1);
            }

            if (userData.currentBigBallDamage.Count < resData.BigBallBodyData.Count)
            {
                userData.currentBigBallDamage.Add(resData.BigBallBodyData[i].damage);
            }

            if (userData.currentBigBallDamageIndex.Count < resData.BigBallBodyData.Count)
            {
                userData.currentBigBallDamageIndex.Add(resData.BigBallBodyData[i].damageindex);
            }

            if (userData.currentBigBallCost.Count < resData.BigBallBodyData.Count)
            {
                userData.currentBigBallCost.Add(resData.BigBallBodyData[i].cost);
            }

            if (userData.currentBigBallCostIndex.Count < resData.BigBallBodyData.Count)
            {
                userData.currentBigBallCostIndex.Add(resData.BigBallBodyData[i].costindex);
            }
            if (userData.currentBigBallDamage[i] <= 1)
            {
                userData.currentBigBallDamage.Add(resData.BigBallBodyData[i].damage);
                userData.currentBigBallDamageIndex.Add(resData.BigBallBodyData[i].damageindex);
            }
        }
        Debug.Log("SetOldUserData");
    }

    #region 玩家数据相关
    /// <summary>
    /// Starts a new run on the shared record: the ball lists are rebuilt from the table and gold,
    /// collection, level, boss and square HP are reset, while big-ball lists and the square HP
    /// lists are kept. GameMain.instance must exist because its gold fields are cleared too.
    /// </summary>
    public void CreateNewGame()
    {
        UserData userData = UserData.instance;
        GameResInfo resData = GameResInfo.instance;
        // Fresh lists replace the old ones instead of being cleared, so the loop below fills them
        // from empty.
        userData.unlockBall = new List<bool>();
        userData.currentBallLevel = new List<int>();
        userData.currentBallDamage = new List<float>();
        userData.currentBallDamageIndex = new List<int>();
        userData.currentBallCost = new List<float>();
        userData.currentBallCostIndex = new List<int>();

        userData.gold = 0;
        userData.goldIndex = 0;
        userData.currentCollect = 0;
        userData.currentCollectIndex = 0;
        GameMain.instance._CurrentGold = 0;
        GameMain.instance._CurrentGoldIndex = 0;

        userData.level = 1;
        userData.m_BossLevel = 0;
        userData.m_IsBossLevel = false;
        userData.m_BossHP = 0;
        userData.m_BossHPIndex = 0;
        userData.currentSquareHP = 7;
        userData.currentSquareHPIndex = 0;
        userData.currentClickLevel = 1;



        for (int i = 0; i < resData.BallBodyData.Count; i++)
        {
            userData.unlockBall.Add(resData.BallBodyData[i].islock);
            userData.currentBallLevel.Add(1);
            userData.currentBallDamage.Add(resData.BallBodyData[i].damage);
            userData.currentBallDamageIndex.Add(resData.BallBodyData[i].damageindex);
            userData.currentBallCost.Add(resData.BallBodyData[i].cost);
            userData.currentBallCostIndex.Add(resData.BallBodyData[i].costindex);
        }
        // The reset is written out so a restart does not reload the old run.
        userData.SaveAsync();

    }
    #endregion


    /// <summary>
    /// Sets the multiplier to 2, closes the banner through UnityADSClass.m_Instance and saves;
    /// UnityADSClass.m_Instance must be set when this runs.
    /// </summary>
    public void OpenSubscription()
    {
        m_IsSubscription = true;
        m_SubscriptionMultiple = 2;
        UnityADSClass.m_Instance.CloseBanner();
        SaveAsync();
    }


    /// <summary>
    /// Turns the subscription off and saves, leaving m_SubscriptionVersion and m_SubscriptionType
    /// as they are.
    /// </summary>
    public void CloseSubscription()
    {
        m_IsSubscription = false;
        m_SubscriptionMultiple = 0;
        SaveAsync();
    }

    /// <summary>
    /// Reads the shared instance, not this. With a subscription the ball cost is scaled by 0.8 and
    /// passed through AsFloat, for example 500 becomes 400 before that step; without one the stored
    /// cost is returned unchanged.
    /// </summary>
    public float BallDiscountCost(int index)
    {
        float discountCost = 0;
        if (UserData.instance.m_IsSubscription)
        {
            discountCost = (UserData.instance.currentBallCost[index] * 0.8f).AsFloat();

        }
        return !UserData.instance.m_IsSubscription ? UserData.instance.currentBallCost[index] : discountCost;
    }

    /// <summary>
    /// Returns the magnitude index that goes with BallDiscountCost: with a subscription it is
    /// recomputed by MathfExpand.GetIndex from the scaled cost and the stored index; without one
    /// the stored index is returned. Use the two methods together so value and index match.
    /// </summary>
    public int BallDiscountCostIndex(int index)
    {
        int discountCostIndex = UserData.instance.currentBallCostIndex[index];
        if (UserData.instance.m_IsSubscription)
        {
            discountCostIndex = MathfExpand.GetIndex((UserData.instance.currentBallCost[index] * 0.8f), discountCostIndex);

        }
        return !UserData.instance.m_IsSubscription ? UserData.instance.currentBallCostIndex[index] : discountCostIndex;
    }

    /// <summary>
    /// Same rule as BallDiscountCost, applied to the big-ball cost list at the given index.
    /// </summary>
    public float BigBallDiscountCost(int index)
    {
        float discountCost = 0;
        if (UserData.instance.m_IsSubscription)
        {
            discountCost = (UserData.instance.currentBigBallCost[index] * 0.8f).AsFloat();

        }
        return !UserData.instance.m_IsSubscription ? UserData.instance.currentBigBallCost[index] : discountCost;
    }

    /// <summary>
    /// Same rule as BallDiscountCostIndex, for the big-ball lists; pair it with
    /// BigBallDiscountCost.
    /// </summary>
    public int BigBallDiscountCostIndex(int index)
    {
        int discountCostIndex = UserData.instance.currentBigBallCostIndex[index];
        if (UserData.instance.m_IsSubscription)
        {
            discountCostIndex = MathfExpand.GetIndex((UserData.instance.currentBigBallCost[index] * 0.8f), discountCostIndex);

        }
        return !UserData.instance.m_IsSubscription ? UserData.instance.currentBigBallCostIndex[index] : discountCostIndex;
    }

    public bool IsTraditional()
    {
        // True only for LanguageType.TW.
        return UserData.instance.currentGameLanguage == (int)LanguageType.TW;
    }

    public bool IsCurrencyFont()
	{
        // True for English and CN; every other language returns false.
        return UserData.instance.currentGameLanguage == (int)LanguageType.En || UserData.instance.currentGameLanguage == (int)LanguageType.CN;
    }

    /// <summary>
    /// Checks only an active subscription: the days since m_SubscriptionVersion are compared with
    /// the days for m_SubscriptionType. Past the limit it is closed, otherwise OpenSubscription
    /// runs again, which closes the banner and saves each time.
    /// </summary>
    public void ContrastSubscription()
    {
        UserData userData = UserData.instance;
        if (userData.m_IsSubscription)
        {
            // The comparison is strict: with a 7-day entry, 7.5 elapsed days closes the
            // subscription and exactly 7 keeps it open.
            if ((DateTime.Now - Convert.ToDateTime(userData.m_SubscriptionVersion)).TotalDays > GameResInfo.instance.SubscriptionDataDIC[userData.m_SubscriptionType].days)
            {
                userData.CloseSubscription();
            }
            else
            {
                userData.OpenSubscription();
            }
        }
    }
    #endregion

}
