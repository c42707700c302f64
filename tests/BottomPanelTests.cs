/*
 * xUnit tests that drive the bottom panel's Balls, BigBalls, Boosters, Shop and Settings tabs
 * through the statically imported TestGame helpers, then check the save fields, the world's balls
 * and the label texts. Each scenario begins with Start, whose optional lambda edits the new save
 * before launch; a later Start in the same test begins a fresh scenario. Item(tab, index, child)
 * builds a path string, TapTab switches tabs, and Simulation.Run advances game time in seconds so
 * that timers and cooldowns can expire. Player.Tap returns "not interactable: " plus the path for
 * a disabled button, and tests compare against that to show a button cannot be pressed. Gold is a
 * mantissa plus a goldIndex tier: the Fast Cash cases read tier 1 as K and tier 2 as M.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestGame;

public class BottomPanelTests
{
    [Fact]
    public void BuyBall_SpendsItsCostAndSpawnsIt()
    {
        Start(u => u.gold = 100);
        Tap(Item("Balls", 1));

        Assert.Equal(50, User.gold);
        // unlockBall turns false once a ball is bought, so true marks a ball not yet owned; later
        // tests set it false so that they start with ball 1 owned.
        Assert.False(User.unlockBall[1]);
        // The bought ball sits in _CurrentBallList at its own index and is parented under
        // _BallList.
        BallBody ball = GameMain.worldRoot._CurrentBallList[1];
        Assert.NotNull(ball);
        Assert.Same(GameMain.worldRoot._BallList.transform, ball.transform.parent);
        Assert.Equal("Level1", Text(Item("Balls", 1, "ItemLevel")));
        Assert.Equal("1", Text(Item("Balls", 1, "ItemDamage")));
        // Buying ball 1 lifts the mask from ball 2 only; ball 3 stays hidden.
        Assert.False(Active(Item("Balls", 2, "WhatMask")));
        Assert.True(Active(Item("Balls", 3, "WhatMask")));
        // Ball 2 costs 500: not enough gold.
        Assert.Equal("not interactable: " + Item("Balls", 2), Player.Tap(Item("Balls", 2)));
    }

    [Fact]
    public void LevelUpBall_RaisesLevelDamageAndCost()
    {
        Start(u =>
        {
            u.gold = 1000;
            u.unlockBall[1] = false;
        });
        Tap(Item("Balls", 1));

        // Because ball 1 is already owned, the tap levels it up: 1000 − 50 = 950 gold, damage goes
        // from 1 to 1.1, and the next cost goes from 50 to 57.5.
        Assert.Equal(950, User.gold);
        Assert.Equal(2, User.currentBallLevel[1]);
        Assert.Equal(1.1f, User.currentBallDamage[1]);
        Assert.Equal(57.5f, User.currentBallCost[1]);
        Assert.Equal("Level2", Text(Item("Balls", 1, "ItemLevel")));
        // The cost label prints the plain number, with no tier suffix.
        Assert.Equal("57.5", Text(Item("Balls", 1, "ItemButton/Text")));
    }

    [Fact]
    public void AdLevelUpOffer_AppearsWhenUnaffordableAndAddsFiveLevels()
    {
        Start(u =>
        {
            u.gold = 60;
            u.unlockBall[1] = false;
        });
        Tap(Item("Balls", 1));

        // After the 50-gold level-up, 10 gold is left and the next level costs 57.5, so the ad
        // offer appears; taking it moves level 2 to 7 and hides the button.
        Assert.Equal("  Lv +5", Text(Item("Balls", 1, "FreeButton/Text")));
        Tap(Item("Balls", 1, "FreeButton"));
        Assert.Equal(7, User.currentBallLevel[1]);
        Assert.False(Active(Item("Balls", 1, "FreeButton")));
        Assert.Equal("Level7", Text(Item("Balls", 1, "ItemLevel")));
    }

    [Fact]
    public void AdLevelUpOffer_ComesAtMostOnceAMinute()
    {
        Start(u =>
        {
            u.gold = 60;
            u.unlockBall[1] = false;
        });
        Tap(Item("Balls", 1));
        // Right after the offer has shown, it is refused until 60 s pass: 59 s is still too soon,
        // and 59 + 1.1 s is past the minute.
        Assert.False(GameMain.instance.BallADSFreeLevelUp());

        Simulation.Run(59);
        Assert.False(GameMain.instance.BallADSFreeLevelUp());
        Simulation.Run(1.1f);
        Assert.True(GameMain.instance.BallADSFreeLevelUp());
        // With no video ad loaded, the offer is refused even after the wait.
        UnityADSClass.m_Instance.m_HasVideoADS = false;
        Assert.False(GameMain.instance.BallADSFreeLevelUp());
    }

    [Fact]
    public void SupplyTank_OpensFromLevel20()
    {
        Start();
        // Below level 20, the supply tank item shows its unlock level and cannot be tapped.
        Assert.Equal("Lv 20", Text(Item("Balls", 0, "ItemButton/Text")));
        Assert.False(Interactable(Item("Balls", 0)));

        // A second Start with the level set to 20 unlocks the item, and its tap opens
        // UISupplyTank.
        Start(u => u.level = 20);
        Assert.Equal("CHECK", Text(Item("Balls", 0, "ItemButton/Text")));
        Tap(Item("Balls", 0));
        Assert.True(Active("Canvas/UIMain/UISupplyTank"));
    }

    [Fact]
    public void Prestige_TakesTheBigBallAndStartsANewRun()
    {
        Start(u =>
        {
            u.level = 25;
            u.gold = 5;
            u.goldIndex = 2;
            u.gameGold = 40;
        });
        // Gold 5 at goldIndex 2 is 5M, so this tap buys ball 1; the prestige below takes it back.
        Tap(Item("Balls", 1));
        TapTab("BigBalls");
        // Only big ball 0 can be tapped here, and its tap asks for confirmation before the
        // prestige runs.
        Assert.Equal("not interactable: " + Item("BigBalls", 1), Player.Tap(Item("BigBalls", 1)));
        Tap(Item("BigBalls", 0));
        Assert.True(Active("Canvas/UIMain/PerstigeTipsPanel"));
        Tap("Canvas/UIMain/PerstigeTipsPanel/Confirm");

        Assert.False(Active("Canvas/UIMain/PerstigeTipsPanel"));
        // Confirming keeps big ball 0 (unlockBigBall false means owned) and counts one prestige.
        // It resets gold, level, bought balls and the world's balls, while the diamonds (gameGold
        // 40) carry over.
        Assert.False(User.unlockBigBall[0]);
        Assert.Equal(1, User.GetPrestigeCount());
        Assert.Equal(0, User.gold);
        Assert.Equal(1, User.level);
        Assert.True(User.unlockBall[1]);
        Assert.Equal(40, User.gameGold);
        Assert.All(GameMain.worldRoot._CurrentBallList, ball => Assert.Null(ball));
        Assert.Equal("Level1", Text(Item("BigBalls", 0, "ItemLevel")));
        // After a prestige the supply tank opens at level 1, unlike a first run, which needs level
        // 20.
        Assert.True(Interactable(Item("Balls", 0)));
        Assert.Equal("CHECK", Text(Item("Balls", 0, "ItemButton/Text")));
    }

    [Fact]
    public void BigBall_LevelsUpWithGoldThenOffersOneLevel()
    {
        Start(u =>
        {
            u.unlockBigBall[0] = false;
            u.gold = 1.5f;
            u.goldIndex = 3;
        });
        TapTab("BigBalls");
        Tap(Item("BigBalls", 0));

        // 1.5 at tier 3 equals 1500 at tier 2; paying 1000 leaves 500, so the gold drops to tier
        // 2.
        Assert.Equal(2, User.currentBigBallLevel[0]);
        Assert.Equal(500, User.gold, 2);
        Assert.Equal(2, User.goldIndex);
        // A big ball offers one free level, where a ball offers five.
        Assert.Equal("  Lv +1", Text(Item("BigBalls", 0, "FreeButton/Text")));
        Tap(Item("BigBalls", 0, "FreeButton"));
        Assert.Equal(3, User.currentBigBallLevel[0]);
        Assert.Equal("Level3", Text(Item("BigBalls", 0, "ItemLevel")));
    }

    [Fact]
    public void AutoAttack_RunsForItsTimeThenStops()
    {
        Start();
        TapTab("Boosters");
        Tap(Item("Boosters", 0));
        // Auto attack lasts GainInfo[0].value seconds and turns on the world's auto tap; the extra
        // 0.1 s lets the last frame end it.
        Assert.Equal(GameResInfo.instance.GainInfo[0].value, User.AutoATKTime);
        Assert.True(GameMain.worldRoot.m_AutoTap);

        Simulation.Run(GameResInfo.instance.GainInfo[0].value + 0.1f);
        Assert.Equal(0, User.AutoATKTime);
        Assert.False(GameMain.worldRoot.m_AutoTap);
    }

    [Fact]
    public void Power_DoublesTheMultiplierWhileItRuns()
    {
        Start();
        TapTab("Boosters");
        Tap(Item("Boosters", 1));
        // Boosters item 1 takes its duration from GainInfo[3], not from GainInfo[1].
        Assert.Equal(GameResInfo.instance.GainInfo[3].value, User.PowerDoubleTime);
        Assert.Equal("x2", Text("Canvas/UIMain/Top/Multiple"));

        Simulation.Run(GameResInfo.instance.GainInfo[3].value + 0.1f);
        // When the boost ends, temporaryMultiple drops to 0 and the label falls back to x1.
        Assert.Equal(0, User.temporaryMultiple);
        Assert.Equal("x1", Text("Canvas/UIMain/Top/Multiple"));
    }

    [Fact]
    public void FastCash_PaysTwoHoursOfDoubledDamageAndCoolsDown()
    {
        Start(u =>
        {
            u.unlockBall[1] = false;
            u.currentBallDamage[1] = 1;
            u.currentBallDamageIndex[1] = 1;
        });
        TapTab("Boosters");
        Tap(Item("Boosters", 2));
        // 1K * 2 * 7200 = 14.4M
        Assert.Equal(14.4f, User.gold, 3);
        Assert.Equal(2, User.goldIndex);
        // Fast Cash then cools down for 1800 s, which is 30 minutes.
        Assert.Equal(1800, User.m_InComeDelay);
        Simulation.Run(1.5f);
        // 1800 − 1.5 = 1798.5 s are left, shown as 00:29:58, so the fraction is dropped.
        Assert.Equal("00:29:58", Text(Item("Boosters", 2, "ItemButton/Text")));
        Assert.Equal("not interactable: " + Item("Boosters", 2), Player.Tap(Item("Boosters", 2)));
        // The disabled button paid nothing more.
        Assert.Equal(14.4f, User.gold, 3);
        Simulation.Run(30 * 60);
        Assert.Equal("Boost", Text(Item("Boosters", 2, "ItemButton/Text")));
        Assert.True(Interactable(Item("Boosters", 2)));
        Assert.Equal("14.4M", Text("Canvas/UIMain/Top/Gold"));

        // 500 * 2 * 7200 = 7.2M, carried over two tiers.
        Start(u =>
        {
            u.unlockBall[1] = false;
            u.currentBallDamage[1] = 500;
        });
        TapTab("Boosters");
        Tap(Item("Boosters", 2));
        Assert.Equal(7.2f, User.gold, 3);
        Assert.Equal(2, User.goldIndex);

        // Below 2M the payout is 2M.
        Start();
        TapTab("Boosters");
        Tap(Item("Boosters", 2));
        Assert.Equal(2, User.gold);
        Assert.Equal(2, User.goldIndex);
    }

    [Fact]
    public void FastCash_StaysDisabledAfterARestartInsideItsCooldown()
    {
        Start(u => u.m_InComeDelay = 600);
        TapTab("Boosters");
        // The saved m_InComeDelay of 600 s holds on launch: Fast Cash is disabled while item 0 can
        // still be tapped.
        Assert.False(Interactable(Item("Boosters", 2)));
        Assert.True(Interactable(Item("Boosters", 0)));
    }

    [Fact]
    public void PermanentMultiplier_IsBoughtWithEnoughDiamonds()
    {
        Start(u => u.gameGold = 250);
        TapTab("Boosters");
        Tap(Item("Boosters", 3));
        // Item 3 costs 200 diamonds here (250 − 200 = 50), doubles the permanent multiple and
        // writes it to the save.
        Assert.Equal(50, User.gameGold);
        Assert.Equal(2, User.currentMultiple);
        Assert.Equal("x2", Text("Canvas/UIMain/Top/Multiple"));
        Assert.Equal(2, ReadSave().currentMultiple);

        // With 50 diamonds left, a tap on item 4 changes neither the diamonds nor the multiple.
        Tap(Item("Boosters", 4));
        Assert.Equal(50, User.gameGold);
        Assert.Equal(2, User.currentMultiple);
    }

    [Fact]
    public void FastCashForDiamonds_OpensTheCollectMaskThatPaysTheGold()
    {
        Start(u =>
        {
            u.gameGold = 150;
            u.unlockBall[1] = false;
            u.currentBallDamage[1] = 10;
        });
        TapTab("Boosters");
        Tap(Item("Boosters", 6));
        // Item 6 costs 100 diamonds: 150 − 100 = 50.
        Assert.Equal(50, User.gameGold);
        // 10 * 2 * 86400 = 1.728M
        Assert.Equal("1.73M", Text("Canvas/UIMain/CollectMask/Amount"));
        Tap("Canvas/UIMain/CollectMask/Collect");
        // The label rounds the payout to 1.73M, while the collected gold keeps 1.728 at tier 2.
        Assert.Equal(1.728f, User.gold, 3);
        Assert.Equal(2, User.goldIndex);
        Assert.False(Active("Canvas/UIMain/CollectMask"));
    }

    [Fact]
    public void FastCashForDiamonds_NeedsDamage()
    {
        Start(u => u.gameGold = 150);
        TapTab("Boosters");
        Tap(Item("Boosters", 6));
        // With no ball damage, the tap charges no diamonds and opens no mask.
        Assert.Equal(150, User.gameGold);
        Assert.False(Active("Canvas/UIMain/CollectMask"));
    }

    [Fact]
    public void ShopFreeDiamond_PaysTenAndStartsTheRefill()
    {
        Start();
        TapTab("Shop");
        Tap(Item("Shop", 0));
        Assert.Equal(10, User.gameGold);
        // One claim pays 10 diamonds, uses one free count and sets the refill to 43200 s (12
        // hours); no ad is left playing, and a design event is logged.
        Assert.Equal(9, User.currentfreeCount);
        Assert.Equal(12 * 3600, User.freeRefreshTime);
        Assert.Equal("+10", Text("Canvas/UIMain/CollectMask/Amount"));
        Assert.False(UnityADSClass.m_Instance.m_ADSPlaying);
        Assert.Contains("NewDesignEvent click_free_diamond : 1-10", GameAnalytics.Sent);
        Assert.Equal("$0.99", Text(Item("Shop", 1, "ItemButton/Text")));
        Assert.Equal("Extra 100", Text(Item("Shop", 1, "Extra/Text")));

        Start(u =>
        {
            u.currentfreeCount = 1;
            u.freeRefreshTime = 100;
        });
        TapTab("Shop");
        Tap(Item("Shop", 0));
        // Spending the last free count disables the item.
        Assert.Equal(0, User.currentfreeCount);
        Assert.False(Interactable(Item("Shop", 0)));
        // The 12 hours run down to their last second (frame by frame they take minutes here).
        Assert.Equal(12 * 3600, User.freeRefreshTime);
        // After a restart, a tap with no claims left pays nothing.
        Restart();
        TapTab("Shop");
        Tap(Item("Shop", 0));
        // These 10 diamonds are the ones paid before the restart; the tap with no claims left adds
        // none.
        Assert.Equal(10, User.gameGold);
        // With one second left, running 1.1 s lets the refill complete, so the next tap pays 10
        // more.
        User.freeRefreshTime = 1;
        Simulation.Run(1.1f);
        Tap(Item("Shop", 0));
        Assert.Equal(20, User.gameGold);
    }

    [Fact]
    public void Sound_FlipsTheSettingItsLabelAndTheMusic()
    {
        Start();
        TapTab("Settings");
        Tap(Item("Settings", 0));
        Assert.False(User.audio);
        Assert.Equal("Off", Text(Item("Settings", 0, "ItemButton/Text")));
        // Turning sound off swaps the item sprite to CloseAudio and stops the background music; a
        // second tap restores all three.
        Assert.Equal("CloseAudio", Find(Item("Settings", 0, "ItemImage")).GetComponent<Image>().sprite.name);
        Assert.False(GameController.instance.audioSourceBGM.isPlaying);

        Tap(Item("Settings", 0));
        Assert.True(User.audio);
        Assert.Equal("On", Text(Item("Settings", 0, "ItemButton/Text")));
        Assert.Equal("Setting_1", Find(Item("Settings", 0, "ItemImage")).GetComponent<Image>().sprite.name);
        Assert.True(GameController.instance.audioSourceBGM.isPlaying);
    }

    [Fact]
    public void Language_RelabelsEveryTab()
    {
        Start();
        // Both the saved language and GameMain's current language are set before
        // UpdateGameLanguage relabels the panels.
        User.currentGameLanguage = (int)GameLanguage.Cn;
        GameMain.instance._CurrentGameLanguage = GameLanguage.Cn;
        GameMain.uiMain.UpdateGameLanguage();

        Assert.Equal("自动攻击", GameMain.uiMain.GetBoostersPanel().m_ItemList[0]._ItemNameText.text);
        Assert.Equal("火箭球1", Text(Item("Balls", 1, "ItemName")));
        Assert.Equal("大火箭1", GameMain.uiMain.GetBigBallPanel().m_ItemList[0]._ItemNameText.text);
        Assert.Equal("额外 100", GameMain.uiMain.m_BottomPanels[3].m_ItemList[1].m_ExtraText.text);
        Assert.Equal("语言", GameMain.uiMain.m_BottomPanels[4].m_ItemList[0]._ItemNameText.text);
    }
}
