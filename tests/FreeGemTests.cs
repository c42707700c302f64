/*
 * xUnit tests of the FreeGem panel. Watched ads advance the bundle counters, a reached bundle pays
 * diamonds once a day, and a change of server day clears claimed bundles and refills the day's
 * ads. Server time comes from Server.Clock, which tests replace with a fixed lambda before
 * launching, or from a TimeServer URL that can be left dead. Button0 watches an ad, and Button1
 * and Button7 claim bundles 0 and 6. Simulation.Run lets the ad or claim finish and the panel
 * refresh.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class FreeGemTests
{
    const string PANEL = "Canvas/FreeGem/";

    /// <summary>
    /// The clock is set between NewSave and Launch, so the launch already reads the fixed server
    /// time.
    /// </summary>
    static void StartOn(DateTime serverTime)
    {
        NewSave();
        Server.Clock = () => serverTime;
        Launch();
    }

    [Fact]
    public void Watch_AdvancesEveryBundleAndSpendsTheDaysAds()
    {
        Start();
        Tap(PANEL + "Button0");
        Simulation.Run(1.1f);
        Assert.Equal(1, User.int_currentExChange_0);
        Assert.Equal(1, User.int_currentExChange_6);
        // One ad takes currentAdsTime to 9, and Button2 shows bundle 1's progress toward its
        // target of 4.
        Assert.Equal(9, User.currentAdsTime);
        Assert.Equal("9次", Text(PANEL + "ItemDamage"));
        Assert.Equal("1/4", Text(PANEL + "Button2/ButText"));

        User.currentAdsTime = 1;
        Restart();
        Tap(PANEL + "Button0");
        Simulation.Run(1.1f);
        Assert.Equal(0, User.currentAdsTime);
        // The day's last ad sets the max flag, disables Button0 and turns its label into an h:m:s
        // countdown.
        Assert.True(User.bool_currentAdsTimeMax);
        Assert.False(Interactable(PANEL + "Button0"));
        Assert.Matches(@"^\d+:\d+:\d+$", Text(PANEL + "Button0/ButText"));

        // A tap that comes before the panel's refresh watches no ad past the day's quota.
        Find(PANEL + "Button0").GetComponent<Button>().onClick.Invoke();
        Simulation.Run(1.1f);
        // Still 2, from the two ads watched earlier: the direct invoke added none.
        Assert.Equal(2, User.int_currentExChange_0);
    }

    [Fact]
    public void Claim_PaysAReachedBundleOncePerDay()
    {
        Start(u =>
        {
            u.int_currentExChange_0 = 1;
            u.int_currentExChange_1 = 3;
        });
        // Bundle 0 has reached its target of 1, so Button1 shows the claim label, while bundle 1
        // at 3/4 stays disabled.
        Assert.Equal("领取", Text(PANEL + "Button1/ButText"));
        Assert.Equal("3/4", Text(PANEL + "Button2/ButText"));
        Assert.False(Interactable(PANEL + "Button2"));

        Tap(PANEL + "Button1");
        Simulation.Run(1.1f);
        Assert.Equal(10, User.gameGold);
        Assert.True(User.bool_currentExChange_0);
        Assert.Equal("+10", Text("Canvas/UIMain/CollectMask/Amount"));
        // The claim pays 10 diamonds, marks bundle 0 as claimed and disables Button1.
        Assert.False(Interactable(PANEL + "Button1"));

        // A second tap that comes before the panel's refresh pays nothing.
        Find(PANEL + "Button1").GetComponent<Button>().onClick.Invoke();
        Simulation.Run(1);
        Assert.Equal(10, User.gameGold);
    }

    [Fact]
    public void Claim_PaysNothingForABundleBelowItsTarget()
    {
        Start();
        Find(PANEL + "Button7").GetComponent<Button>().onClick.Invoke();
        Simulation.Run(1);
        // Bundle 6 has no progress, so invoking Button7's handler directly pays nothing and opens
        // no mask.
        Assert.Equal(0, User.gameGold);
        Assert.False(User.bool_currentExChange_6);
        Assert.False(Active("Canvas/UIMain/CollectMask"));
    }

    [Fact]
    public void DailyReset_ClearsClaimedBundlesOnANewServerDay()
    {
        StartOn(new DateTime(2024, 1, 11, 10, 0, 0, DateTimeKind.Utc));
        User.int_currentExChange_0 = 1;
        User.bool_currentExChange_0 = true;
        User.int_currentExChange_1 = 3;
        User.currentAdsTime = 0;
        User.bool_currentAdsTimeMax = true;
        // Restarting on the same server day keeps the claimed flag and the spent ads.
        Restart();
        Assert.True(User.bool_currentExChange_0);
        Assert.Equal(0, User.currentAdsTime);

        Server.Clock = () => new DateTime(2024, 11, 1, 10, 0, 0, DateTimeKind.Utc);
        Restart();
        // On a later server day, bundle 0, which was claimed, goes back to zero, bundle 1 keeps
        // its unclaimed progress of 3, and the ads refill to currentAdsTimeMax.
        Assert.False(User.bool_currentExChange_0);
        Assert.Equal(0, User.int_currentExChange_0);
        Assert.Equal(3, User.int_currentExChange_1);
        Assert.Equal(User.currentAdsTimeMax, User.currentAdsTime);
        Assert.False(User.bool_currentAdsTimeMax);
    }

    [Fact]
    public void Countdown_ShowsTheTimeLeftToTheServersMidnight()
    {
        NewSave(u => u.int_currentExChange_0 = 1);
        // Midnight is 24:00:00 − 22:15:10 = 1:44:50 away.
        Server.Clock = () => new DateTime(2024, 5, 5, 22, 15, 10, DateTimeKind.Utc);
        Launch();
        Tap(PANEL + "Button1");
        Simulation.Run(1.1f);
        // 6290 s are left to midnight; the countdown has ticked twice.
        Assert.Equal("1:44:48", Text(PANEL + "Button1/ButText"));
        Simulation.Run(1);
        Assert.Equal("1:44:47", Text(PANEL + "Button1/ButText"));
    }

    [Fact]
    public void NoTimeServer_ShowsTheSavedStateAndResetsNothing()
    {
        string deadUrl;
        // Disposing the started server leaves a URL where nothing answers.
        using (TimeServer stopped = new TimeServer())
        {
            deadUrl = stopped.Url;
        }
        NewSave(u =>
        {
            u.SaveDayStr = "saved day";
            u.int_currentExChange_0 = 1;
            u.bool_currentExChange_0 = true;
            u.currentAdsTime = 0;
        });
        Launch(deadUrl);
        Simulation.Run(1);
        // Without server time, the saved day string and the claim stay as saved, and with 0 ads
        // left both buttons are disabled.
        Assert.Equal("saved day", User.SaveDayStr);
        Assert.True(User.bool_currentExChange_0);
        Assert.False(Interactable(PANEL + "Button1"));
        Assert.False(Interactable(PANEL + "Button0"));
        Assert.Equal("0次", Text(PANEL + "ItemDamage"));
    }
}
