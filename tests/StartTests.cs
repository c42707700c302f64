/*
 * Drives the game end to end through Player.Run's text commands and TestGame's helpers, checking
 * the first screen, the five bottom tabs and that a restart reloads the save. The first test
 * builds and activates the scene itself rather than calling Launch, so Player.Run runs the opening
 * frame.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static TestGame;

public class StartTests
{
    [Fact]
    public void Start_ShowsTheGameAndItsTabs()
    {
        NewSave(u => u.gold = 80);
        GameScene.Build(Server.Url);
        Simulation.Activate();
        StringWriter output = new StringWriter();
        // The script shows gold, taps ball 1, waits two seconds and then prints every text as one
        // "path: text" line.
        Player.Run(new StringReader("show Canvas/UIMain/Top/Gold\ntap " + Item("Balls", 1) + "\nwait 2\nshow\nquit\n"), output);
        string shown = output.ToString();

        // The first frame runs before the first command.
        Assert.StartsWith("Canvas/UIMain/Top/Gold: 80\ntapped " + Item("Balls", 1) + "\n", shown.Replace("\r", ""));

        // One item name for each of the 26 balls.
        Assert.Equal(26, Regex.Matches(shown, @"Balls/Scroll View/Viewport/Content/\d+/ItemName: ").Count);
        Assert.Contains(Item("Balls", 0, "ItemName") + ": Supply Tank", shown);
        Assert.Contains(Item("Balls", 0, "ItemButton/Text") + ": Lv 20", shown);
        Assert.Contains(Item("Balls", 1, "ItemName") + ": Rocket Ball 1", shown);
        Assert.Contains(Item("Balls", 1, "ItemButton/Text") + ": 50", shown);
        Assert.Contains("Canvas/UIMain/FPS: Delay：16.7 ms; FPS: 60", shown);
        // 80 gold minus the 50 that ball 1 costs leaves 30.
        Assert.Contains("Canvas/UIMain/Top/Gold: 30", shown);
        Assert.Contains("Canvas/FreeGem/Button0/ButText: 观看", shown);
        Assert.Contains("Canvas/FreeGem/Button1/ButText: 0/1", shown);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "DefaultUser.json")));

        // Item counts per tab, matched by position to PANEL_NAMES.
        int[] counts = { 9, 26, 5, 8, 1 };
        for (int i = 0; i < GameScene.PANEL_NAMES.Length; i++)
        {
            string panel = GameScene.PANEL_NAMES[i];
            TapTab(panel);
            Assert.True(Active("Canvas/UIMain/Bottom/" + panel));
            Assert.Equal(counts[i], Find("Canvas/UIMain/Bottom/" + panel + "/Scroll View/Viewport/Content").transform.childCount);
            // Exactly one panel is active after each tap.
            Assert.Single(GameScene.PANEL_NAMES, other => Active("Canvas/UIMain/Bottom/" + other));
        }
    }

    [Fact]
    public void SecondStart_LoadsTheSaveInsteadOfANewPlayer()
    {
        Start();
        User.gameGold = 77;
        User.gold = 12;
        User.currentBallLevel[3] = 4;
        // Restart quits, which saves, and launches on the same folder, so the values set in memory
        // must come back from the file; Diamonds shows gameGold.
        Restart();

        Assert.Equal(77, User.gameGold);
        Assert.Equal(12, User.gold);
        Assert.Equal(4, User.currentBallLevel[3]);
        Assert.Equal("77", Text("Canvas/UIMain/Top/Diamonds"));
    }
}
