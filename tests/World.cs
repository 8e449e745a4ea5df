using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh world: no objects, a new PlayerPrefs file, the game's statics as
/// a new start has them, the host's scenes registered, and the console captured.
/// </summary>
public abstract class World : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    protected World()
    {
        Console.SetOut(output);
        Engine.Reset();
        com.briribex.Async.KillAllCalls();
        typeof(com.briribex.Async).GetField("_dirty", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        PlayerPrefs.path = prefs;
        foreach (string flag in new[] { "playingMusic", "playingSound" })
            typeof(SoundManager).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ScoreControl.lstCache.Clear();
        ScoreControl.lstChartScores.Clear();
        ScoreControl.lstCacheTesting.Clear();
        Config.IsBeginer = true;
        Config.IsShowMenuPlay = true;
        Config.bundleVersion = "1.0.0";
        Model.MapName = "TestingMap";
        Model.chapterName = string.Empty;
        Model.IsLoader = false;
        Model.isFirstTraining = false;
        Model.BestScore = 0;
        Model.BestScoreToday = 0;
        Model.currentMap = 0;
        MapControl.isReload = true;
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>Opens the menu as the start does.</summary>
    protected static void Start()
    {
        Engine.LoadScene("MenuGame");
        Engine.Step();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command);
    }

    protected static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active " + path);
        return go;
    }

    /// <summary>An object by name, active or not.</summary>
    protected static GameObject Any(string name) { return System.Linq.Enumerable.First(Engine.All, g => g.name == name); }

    protected static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
    protected static string SpriteOf(string path) { return Find(path).GetComponent<UISprite>().spriteName; }
    protected static bool Active(string path) { return GameObject.Find(path) != null; }

    /// <summary>Puts a training map of one block into the map list and makes it the map to play.</summary>
    protected static Map UseMap(string name, int quantity, params int[] mechanicAndLevel)
    {
        var mechanics = new ArrayList();
        for (int i = 0; i < mechanicAndLevel.Length; i += 2)
            mechanics.Add(new Hashtable { { "Mechanic", mechanicAndLevel[i] }, { "Level", mechanicAndLevel[i + 1] } });
        var block = new Hashtable { { "Name", name + "_1" }, { "Quantity", quantity }, { "Mechanics", mechanics } };
        var map = new Map(name, 3000, 4, 8, 12);
        map.Blocks.Add(new TextAsset(MiniJSON.jsonEncode(block)));
        MapControl.getAll().RemoveAll(m => m.Name == name);
        MapControl.getAll().Add(map);
        Model.MapName = name;
        return map;
    }

    /// <summary>From the menu, as a map button would: the chosen map in the game scene, its first question up.</summary>
    protected static void Play(string mapName)
    {
        Start();
        Model.MapName = mapName;
        Run("scene Main");
        WaitForQuestion();
    }

    protected static ResultControl Result { get { return Find("ResultControl").GetComponent<ResultControl>(); } }

    /// <summary>Runs frames until the answer buttons take a tap.</summary>
    protected static void WaitForQuestion()
    {
        for (int i = 0; i < 400 && UIEventListener.Get(Result.leftBtn.gameObject).onPress == null; i++) Engine.Step();
        Assert.True(UIEventListener.Get(Result.leftBtn.gameObject).onPress != null, "no question: " + string.Join("\n", Engine.errors));
    }

    protected static bool LeftIsRight
    {
        get { return (bool)typeof(ResultControl).GetField("leftIsTrue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Result); }
    }

    /// <summary>Taps the side that holds the right answer, or the other one, and lets the answer play out.</summary>
    protected static void Answer(bool right)
    {
        Run("press " + (LeftIsRight == right ? "LeftButton" : "RightButton"), "wait 1");
    }

    protected static bool ChartShown { get { return GameObject.Find("PopupChart") != null; } }
}
