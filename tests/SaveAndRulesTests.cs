/*
 * Checks the save file and game rules by starting the game on a fresh save folder through
 * TestGame, then checking the file on disk, subscription state, prices, analytics events, the
 * frame-rate label and the tiered number helpers. Most tests call Start or Launch first, so each
 * runs on a save folder of its own. ReadSave goes through the game's own load task, so it sees
 * what was written to the file, not the in-memory UserData. Tests that seed a save pass an edit
 * callback, applied to a new player's save before launch.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;
using static TestGame;

public class SaveAndRulesTests
{
    [Fact]
    public void NewPlayer_GetsASaveBuiltFromTheTables()
    {
        Start();
        UserData save = ReadSave();
        // The list lengths follow the tables a new save is built from: 26 balls, 5 big balls and
        // 16 square HP entries.
        Assert.Equal(26, save.unlockBall.Count);
        Assert.Equal(26, save.currentBallCost.Count);
        Assert.Equal(5, save.unlockBigBall.Count);
        Assert.Equal(16, save.currentSquareHPList.Count);
        // Ball 1 starts at 50, the same price StartTests reads off its buy button.
        Assert.Equal(50, save.currentBallCost[1]);
        Assert.Equal(8, save.m_SubscriptionType);
    }

    [Fact]
    public void SaveAsync_WritesInOrder_AndDeleteRemovesTheFile()
    {
        Start();
        // Twenty back-to-back async saves must land in call order; if an earlier write finished
        // last, the file would hold a gold below 20.
        for (int gold = 1; gold <= 20; gold++)
        {
            User.gold = gold;
            User.SaveAsync();
        }
        Assert.Equal(20, ReadSave().gold);

        // DeleteUserData only builds a task, and the file is removed when Execute runs it.
        UserData.DeleteUserData().Execute();
        Assert.False(File.Exists(UserData.GetSavePath()));
    }

    [Fact]
    public void UnreadableSave_IsNotWrittenOver()
    {
        NewSave();
        // Broken JSON is written after NewSave, so the launch must leave those bytes untouched
        // rather than replace them with a new player's save; read.data is the raw text.
        File.WriteAllText(UserData.GetSavePath(), "{ not a save");
        Launch();
        PersistTask read = UserData.CreateLoadTask();
        read.Execute();
        Assert.Equal("{ not a save", read.data);
    }

    [Fact]
    public void Subscription_OpensAndCloses()
    {
        Start();
        User.OpenSubscription();
        Assert.True(User.m_IsSubscription);
        Assert.Equal(2, User.m_SubscriptionMultiple);
        // Subscribing sets the multiple to 2, hides the banner and writes the flag to the file at
        // once, as ReadSave shows.
        Assert.False(UnityADSClass.m_Instance.m_BannerShown);
        Assert.True(ReadSave().m_IsSubscription);

        User.CloseSubscription();
        Assert.False(User.m_IsSubscription);
        // Closing sets the multiple to 0, not 1.
        Assert.Equal(0, User.m_SubscriptionMultiple);
        Assert.False(ReadSave().m_IsSubscription);
    }

    [Fact]
    public void Subscription_IsClosedAtStartOnceOlderThanItsDays()
    {
        Start(u =>
        {
            u.m_IsSubscription = true;
            // A subscription saved 31 days ago is closed during start-up while one from 29 days
            // ago is kept, so the cutoff lies between the two.
            u.m_SubscriptionVersion = DateTime.Now.AddDays(-31).ToString();
        });
        Assert.False(User.m_IsSubscription);

        Start(u =>
        {
            u.m_IsSubscription = true;
            u.m_SubscriptionVersion = DateTime.Now.AddDays(-29).ToString();
        });
        Assert.True(User.m_IsSubscription);
        Assert.Equal("x2", Text("Canvas/UIMain/Top/Multiple"));
    }

    [Fact]
    public void Subscriber_PaysEightyPercent()
    {
        Start(u =>
        {
            u.m_IsSubscription = true;
            u.m_SubscriptionVersion = DateTime.Now.ToString();
            u.gold = 45;
        });
        // 50 * 0.8 = 40 on the button; buying it from 45 gold leaves 5.
        Assert.Equal("40", Text(Item("Balls", 1, "ItemButton/Text")));
        Tap(Item("Balls", 1));
        Assert.Equal(5, User.gold);
        // 1B * 0.8 = 800M
        Assert.Equal(800, User.BigBallDiscountCost(0), 2);
        // The discounted big-ball price is 800 in tier 2, the tier GetCompanyStr shows as M.
        Assert.Equal(2, User.BigBallDiscountCostIndex(0));
    }

    [Fact]
    public void StartUp_SendsThePlayerTypeAndResetsTheDaysAds()
    {
        Start();
        // A fresh save is reported as NewType, and both analytics SDKs are initialized with their
        // keys during start-up.
        Assert.Contains("SetCustomDimension01 NewType", GameAnalytics.Sent);
        Assert.Contains("Initialize stand-in-game-key stand-in-secret-key", GameAnalytics.Sent);
        Assert.Contains("Start stand-in-umeng-appkey stand-in-channel", Umeng.Analytics.Sent);

        Start(u =>
        {
            // With a first-game date and a saved version date in the past, start-up reports
            // OldType, zeroes m_PlayADSCount and sets m_CanApperNoADS again.
            u.m_FirstGameTime = "1/1/2020";
            u.version = "1/2/2020 10:00:00 AM";
            u.m_PlayADSCount = 3;
            u.m_CanApperNoADS = false;
        });
        Assert.Contains("SetCustomDimension01 OldType", GameAnalytics.Sent);
        Assert.Equal(0, User.m_PlayADSCount);
        Assert.True(User.m_CanApperNoADS);

        GameController.instance.GADesignEvent("plain");
        GameController.instance.GADesignEvent("valued", 5);
        // The value is appended only when one is given; the last two sent entries are compared in
        // order.
        Assert.Equal(new[] { "NewDesignEvent plain", "NewDesignEvent valued 5" }, GameAnalytics.Sent.GetRange(GameAnalytics.Sent.Count - 2, 2));
        Assert.Equal(!NetworkInterface.GetIsNetworkAvailable(), GameController.instance.NotNetWork());
    }

    [Fact]
    public void FrameRate_IsShownEverySecond()
    {
        Start();
        // After one simulated second the label reads 16.7 ms, which is 1000 / 60, so the
        // simulation steps at 60 frames a second.
        Simulation.Run(1);
        Assert.Equal("Delay：16.7 ms; FPS: 60", Text("Canvas/UIMain/FPS"));

        FPSCounter counter = new FPSCounter();
        for (int i = 0; i < 60; i++)
        {
            Simulation.Step();
            counter.Update();
        }
        Assert.Equal(60, counter.fps);
    }

    [Fact]
    public void MathfExpand_KeepsMantissaAndTier()
    {
        // Amounts are a mantissa plus a tier, each tier 1000 times the one below. 600 + 700 in
        // tier 2 is 1300, carried to 1.3 in tier 3.
        GameResInfo.Init();
        Assert.Equal(1.3f, MathfExpand.ADD(600, 2, 700, 2), 4);
        Assert.Equal(3, MathfExpand.ADDIndex);
        // 5 in tier 3 is 5000 in tier 2, plus 200 gives 5200, which is 5.2 in tier 3; with tiers 7
        // and 2 the smaller amount is dropped and 5 stays.
        Assert.Equal(5.2f, MathfExpand.ADD(5, 3, 200, 2), 4);
        Assert.Equal(5, MathfExpand.ADD(5, 7, 200, 2));
        Assert.Equal(7, MathfExpand.ADDIndex);

        // 5000 - 200 = 4800 in tier 2, that is 4.8 in tier 3; a larger amount taken from a smaller
        // one gives 0.
        Assert.Equal(4.8f, MathfExpand.SUB(5, 3, 200, 2), 4);
        Assert.Equal(0, MathfExpand.SUB(200, 2, 5, 3));
        Assert.Equal(5, MathfExpand.SUB(5, 7, 200, 2));

        // 0.4 in tier 2 becomes 400 in tier 1; at tier 0 there is no lower tier, so the result is
        // 0.
        Assert.Equal(400, MathfExpand.CheckNum(0.4f, 2), 2);
        Assert.Equal(1, MathfExpand.MathfSUBIndex);
        Assert.Equal(0, MathfExpand.CheckNum(0.4f, 0));

        // 2,500,000 in tier 0 normalises to 2.5 in tier 2.
        Assert.Equal(2.5f, MathfExpand.AsForFloat(2500000, 0), 4);
        Assert.Equal(2, MathfExpand.MathfForIndex);
        int last = GameResInfo.instance.CompanyData.Count - 1;
        Assert.Equal(5000, MathfExpand.AsForFloat(5000000, last), 2);
        Assert.Equal(last + 1, MathfExpand.MathfForIndex);

        // 500 in tier 1 is 0.5 in tier 2, while 5 in tier 3, which is 5000 in tier 2, is returned
        // as 1.
        Assert.Equal(0.5f, MathfExpand.CompareMax(500, 1, 2), 4);
        Assert.Equal(1, MathfExpand.CompareMax(5, 3, 2));
        // 1500 reaches 1000, so it moves up one tier to 2; 0.5 in tier 1 is 500 in tier 0.
        Assert.Equal(2, MathfExpand.GetIndex(1500, 1));
        Assert.Equal(0, MathfExpand.GetIndex(0.5f, 1));
        // Compare is true only when the first amount is larger: 1000 against 999 is true, 5
        // against 6 is false.
        Assert.True(MathfExpand.Compare(1, 3, 999, 2));
        Assert.False(MathfExpand.Compare(5, 2, 6, 2));
        Assert.False(MathfExpand.Compare(999, 2, 1, 3));
    }

    [Fact]
    public void GetCompanyStr_AddsTheUnitOfTheTier()
    {
        Start();
        // Tier 2 shows as M, and tier 0 gets no unit.
        Assert.Equal("2.5M", GameMain.instance.GetCompanyStr(2.5f, 2));
        Assert.Equal("12", GameMain.instance.GetCompanyStr(12, 0));
    }

    [Fact]
    public void ColorHSV_BlendsTheHueOnly()
    {
        // The start is hue 0, saturation 0.5, value 1; the end is hue 240. Only the hue moves, so
        // t = 1 gives (0.5, 0.5, 1) and t = 0.5 gives hue 120, green.
        ColorHSV.m_StartColor = new Color(1, 0.5f, 0.5f);
        ColorHSV.m_EndColor = new Color(0, 0, 0.5f);
        ColorHSV.StartHSV();

        AssertColor(new Color(1, 0.5f, 0.5f), ColorHSV.ChangeColorHSV(0));
        AssertColor(new Color(0.5f, 0.5f, 1), ColorHSV.ChangeColorHSV(1));
        AssertColor(new Color(0.5f, 1, 0.5f), ColorHSV.ChangeColorHSV(0.5f));
    }

    /// <summary>
    /// Compares the channels to four decimals; alpha is not checked.
    /// </summary>
    static void AssertColor(Color expected, Color actual)
    {
        Assert.Equal(expected.r, actual.r, 4);
        Assert.Equal(expected.g, actual.g, 4);
        Assert.Equal(expected.b, actual.b, 4);
    }
}
