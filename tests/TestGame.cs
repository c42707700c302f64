using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a save folder of the test's own.</summary>
static class TestGame
{
    public static readonly TimeServer Server = new TimeServer();

    public static UserData User { get { return UserData.instance; } }

    /// <summary>A fresh save folder; with edit, a new player's save changed as a player's save would hold it.</summary>
    public static void NewSave(Action<UserData> edit = null)
    {
        Simulation.Unload();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        GamePersist.Init();
        if (edit != null)
        {
            GameResInfo.Init();
            UserData user = UserData.CreateNewUser();
            edit(user);
            File.WriteAllText(UserData.GetSavePath(), JsonUtility.ToJson(user, true));
        }
    }

    public static void Start(Action<UserData> edit = null)
    {
        Server.Clock = () => DateTime.UtcNow;
        NewSave(edit);
        Launch();
    }

    /// <summary>Builds the scene as the host does, activates it and runs its first frame.</summary>
    public static void Launch(string timeUrl = null)
    {
        Simulation.Unload();
        GameAnalyticsSDK.GameAnalytics.Sent.Clear();
        GameScene.Build(timeUrl ?? Server.Url);
        Simulation.Activate();
        Simulation.Step();
    }

    /// <summary>Quits (the game saves) and starts again on the same save.</summary>
    public static void Restart()
    {
        Simulation.Quit();
        Launch();
    }

    public static string Item(string panel, int index, string part = "ItemButton")
    {
        return "Canvas/UIMain/Bottom/" + panel + "/Scroll View/Viewport/Content/" + index + "/" + part;
    }

    public static void Tap(string path)
    {
        Assert.Equal("tapped " + path, Player.Tap(path));
    }

    public static void TapTab(string panel)
    {
        Tap("Canvas/UIMain/Menu/" + panel);
    }

    public static GameObject Find(string path)
    {
        return Player.Find(path);
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    public static bool Interactable(string path)
    {
        return Find(path).GetComponent<Button>().interactable;
    }

    public static bool Active(string path)
    {
        return Find(path).activeInHierarchy;
    }

    /// <summary>The save as the file holds it, once the writes before are done.</summary>
    public static UserData ReadSave()
    {
        PersistTask read = UserData.CreateLoadTask();
        read.Execute();
        return JsonUtility.FromJson<UserData>(read.data);
    }
}
