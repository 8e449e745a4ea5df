/*
 * Checks the game end to end, one test per job. Most tests drive the scenes in process through
 * World's Start, Play, Run and Find helpers, then read UI state, printed sounds and saved
 * preferences. Two tests instead start the separate Host program with a command script and inspect
 * the text it prints. Share, leaderboard and rate calls are checked only through the lines they
 * print. Tests that watch a scene load subscribe to Engine.Loading and unsubscribe in finally,
 * because Engine is static and shared across tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the plan, played through the host's scenes and commands.</summary>
public class JobTests : World
{
    /// <summary>Runs the start command's program in a folder of its own, with the commands as its input.</summary>
    static string Host(string folder, string commands)
    {
        // Runs Host.dll through the dotnet command. The working folder decides where relative
        // files such as PlayerPrefs.json land, so each folder keeps its own saves.
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        using (Process host = Process.Start(info))
        {
            host.StandardInput.Write(commands);
            // Closing input tells the host its command script has ended.
            host.StandardInput.Close();
            // Output is read to the end before WaitForExit, because waiting first could stall once
            // the host fills the output pipe.
            string text = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return text;
        }
    }

    [Fact]
    public void StartOpensTheMenuWithMusicAndVersion()
    {
        // A fresh temporary folder starts the host with no saved preferences.
        string folder = Directory.CreateTempSubdirectory().FullName;
        // show prints the scene, including the version label's text.
        string text = Host(folder, "show\n");
        Assert.Contains("[sound] play bg (loop)", text);
        Assert.Contains("textVersion \"V 1.0.0\"", text);
    }

    [Fact]
    public void SettingsSwitchSoundAndANewStartReadsThemBack()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // The first run opens settings, switches off music and sound, closes the popup with Escape
        // and prints the scene. The second run reuses the folder, so it reads back what the first
        // run saved.
        string first = Host(folder, "click btnSetting\nwait 0.5\nclick btnMusic\nclick btnSound\nkey Escape\nwait 0.5\nshow\n");
        Assert.Contains("[sound] stop bg", first);
        // Only the scene printed from UI Root on is checked, so earlier mentions of the popup do
        // not count.
        Assert.DoesNotContain("PopupSetting", first.Substring(first.IndexOf("UI Root")));
        string second = Host(folder, "click btnSetting\nwait 0.5\nshow\n");
        // With music off from the first run, the menu plays no sound at all, and both buttons read
        // back with toggle=True.
        Assert.DoesNotContain("[sound] play", second);
        Assert.Contains("btnMusic sprite=btnMusic toggle=True", second);
        Assert.Contains("btnSound sprite=btnSound toggle=True", second);
    }

    [Fact]
    public void ShareLeaderboardAndRateAskTheirServices()
    {
        // Each button is checked only by the line its service prints.
        Start();
        Run("click btnShare", "click btnTop", "click btnRateGame");
        string text = output.ToString();
        Assert.Contains("[facebook] post", text);
        Assert.Contains("[leaderboard] show HighScores", text);
        Assert.Contains("[rate] Rate Us", text);
    }

    [Fact]
    public void TestGameStartsWithTheTutorialThenTheTestingMap()
    {
        Start();
        bool fullBrain = false;
        // Records whether the full brain picture is active at the moment Main loads, the loading
        // view for a test game.
        Action<string> loading = scene => fullBrain |= scene == "Main" && Find("LoadingView/full").activeSelf;
        Engine.Loading += loading;
        try { Run("click btnTestting"); }
        finally { Engine.Loading -= loading; }
        Assert.True(fullBrain);
        Assert.Equal("Main", Engine.LoadedScene);
        WaitForQuestion();
        // The first test game is the tutorial, marked by the arrow; after 4 s it ends in the
        // chart.
        Assert.True(Active("ResultControl/arrow(Clone)"));
        Run("wait 4");
        Assert.True(ChartShown);
        // Going back to the menu and starting a second test game opens TestingMap, with neither
        // the arrow nor the training progress shown.
        Run("click btnBack", "wait 0.5", "click btnTestting");
        WaitForQuestion();
        Assert.Equal("TestingMap", Model.MapName);
        Assert.False(Active("ResultControl/arrow(Clone)"));
        Assert.False(Active("TrainingScore"));
    }

    [Fact]
    public void TrainingListShowsChaptersAndStartsAMap()
    {
        Start();
        Run("click btnPlay", "wait 0.2");
        // Chapter 1 lists 6 maps and chapter 2 lists 3.
        Assert.Equal(6, Find("Chapter_1").transform.childCount);
        Assert.Equal(3, Find("Chapter_2").transform.childCount);
        // Map 3 shows the invisible background and the count icon. Clicking it loads no game and
        // leaves MenuGame in place, while Map 2 starts the Difference map of 15 questions.
        Assert.Equal("Bg_btn_invisible", SpriteOf("Chapter_1/Map 3"));
        Assert.Equal("count_invi_icon", SpriteOf("Chapter_1/Map 3/image"));
        Assert.Equal("similarity_icon", SpriteOf("Chapter_1/Map 1/image"));
        Run("click Chapter_1/Map 3", "wait 0.1");
        Assert.Equal("MenuGame", Engine.LoadedScene);
        Run("click Chapter_1/Map 2");
        Assert.Equal("Main", Engine.LoadedScene);
        WaitForQuestion();
        Assert.Equal("Difference", Model.MapName);
        Assert.Equal("0/15", Text("TrainingScore/questAnswer"));
    }

    [Fact]
    public void TrainingSceneFollowsTheCentredChapterAndStartsAMap()
    {
        Start();
        // Saving 2 stars at index 1 of chapter _1 lights the first two stars of Map 2 and leaves
        // Map 1 dark, so the index counts from 0.
        StarMapInfo.Instance.SaveStarMap("_1", 1, 2);
        Run("scene Training", "wait 0.2");
        Assert.Equal("4", Find("Chapter_1/Map 4").GetComponent<ButtonMapView>().textRound.text);
        Assert.Equal(new[] { Texturekeys.STAR_ACTIVE, Texturekeys.STAR_ACTIVE, Texturekeys.STAR_DEACTIVE },
            Find("Chapter_1/Map 2").GetComponent<ButtonMapView>().lstStar.Select(star => star.spriteName));
        Assert.All(Find("Chapter_1/Map 1").GetComponent<ButtonMapView>().lstStar, star => Assert.Equal(Texturekeys.STAR_DEACTIVE, star.spriteName));
        // Centring chapter 1 by dragging marks its bullet active and leaves chapter 2's plain.
        Run("drag Chapter_1");
        Assert.Equal("bullet_acctive", SpriteOf("ChapterBullet_1"));
        Assert.Equal("bullet", SpriteOf("ChapterBullet_2"));
        // Escape, the back button and a map's play button each leave the scene. The last one loads
        // Main with Roshambo, the first map of chapter 2.
        Run("key Escape");
        Assert.Equal("MenuGame", Engine.LoadedScene);
        Run("scene Training", "click btnBackToMenu");
        Assert.Equal("MenuGame", Engine.LoadedScene);
        Run("scene Training", "click Chapter_2/Map 1/btnPlay");
        Assert.Equal("Main", Engine.LoadedScene);
        Assert.Equal("Roshambo", Model.MapName);
    }

    [Fact]
    public void LoadingShowsTheBrainHalfOfTheMap()
    {
        Start();
        Run("scene Training");
        bool left = false;
        float progress = 0;
        Action<string> loading = scene =>
        {
            if (scene != "Main") return;
            left = Any("left").activeSelf && !Any("full").activeSelf && !Any("right").activeSelf;
            progress = Find("ProgressBar").GetComponent<UIProgressBar>().value;
        };
        Engine.Loading += loading;
        try { Run("click Chapter_1/Map 3/btnPlay"); }
        finally { Engine.Loading -= loading; }
        Assert.True(left);
        Assert.Equal(0.3f, progress);
        Assert.Equal("Main", Engine.LoadedScene);
    }

    [Fact]
    public void GameScoresRightAnswersAndEndsOnAWrongOne()
    {
        Config.IsBeginer = false;
        Play("TestingMap");
        // A quick right answer is worth 4, so two make 8, the score the chart shows after the
        // wrong answer.
        Answer(true);
        Assert.Contains("[sound] play amazing", output.ToString());
        WaitForQuestion();
        Assert.Equal("4", Text("ResultControl/txtScore"));
        Answer(true);
        WaitForQuestion();
        Assert.Equal("8", Text("ResultControl/txtScore"));
        Answer(false);
        Assert.Contains("[sound] play wrong", output.ToString());
        Assert.True(ChartShown);
        Assert.Equal("8", Text("PopupChart/lblCurrentScore"));
    }

    [Fact]
    public void TutorialArrowPointsAtTheRightAnswerAndTheOtherButtonIsDead()
    {
        Play("Tutorial_Map");
        // A negative x puts the arrow over the left button, which must match the side holding the
        // right answer.
        float arrowX = Find("ResultControl/arrow(Clone)").transform.localPosition.x;
        Assert.Equal(LeftIsRight, arrowX < 0);
        // The other button is dead during the tutorial: it only prints that it does not react, and
        // the game goes on.
        Run("press " + (LeftIsRight ? "RightButton" : "LeftButton"));
        Assert.Contains("does not react", output.ToString());
        Assert.False(ChartShown);
        Answer(true);
        WaitForQuestion();
        Assert.Equal("4", Text("ResultControl/txtScore"));
    }

    [Fact]
    public void TrainingProgressLightsStarsByTheMapsStarScores()
    {
        // A map of 10 questions shows training progress, and each quick right answer here is worth
        // 4.
        UseMap("Stars", 10, Config.XiXamType, 0);
        Play("Stars");
        Assert.True(Active("TrainingScore"));
        Answer(true);
        WaitForQuestion();
        Assert.Equal("1/10", Text("TrainingScore/questAnswer"));
        Assert.Equal(Texturekeys.STAR_ACTIVE, SpriteOf("TrainingScore/Star1"));
        Assert.Equal(Texturekeys.STAR_DEACTIVE, SpriteOf("TrainingScore/Star2"));
        Answer(true);
        WaitForQuestion();
        Assert.Equal(Texturekeys.STAR_ACTIVE, SpriteOf("TrainingScore/Star2"));
        // After two answers the score is 8, and the bar's fill is expected to equal 8 * 0.8 / 12.
        Assert.Equal(8 * 0.8f / 12, Find("TrainingScore/ProgressBar").GetComponent<UISprite>().fillAmount);

        // With Star2 lowered to 4, one right answer lights both stars and credits the player with
        // 2.
        UseMap("Jump", 10, Config.XiXamType, 0).Star2 = 4;
        Play("Jump");
        Answer(true);
        WaitForQuestion();
        Assert.Equal(Texturekeys.STAR_ACTIVE, SpriteOf("TrainingScore/Star1"));
        Assert.Equal(Texturekeys.STAR_ACTIVE, SpriteOf("TrainingScore/Star2"));
        Assert.Equal(2, Model.playerInfo.star);
    }

    [Fact]
    public void GameOverSavesTheScoresAndTheChartShowsThem()
    {
        Config.IsBeginer = false;
        Play("TestingMap");
        Answer(true);
        WaitForQuestion();
        Answer(false);
        Assert.True(ChartShown);
        // Game over writes the score history, the chart history and the testing score under these
        // keys.
        foreach (string key in new[] { "Score", "ChartScore", "ScoreTesting" })
            Assert.True(PlayerPrefs.HasKey(key), key);
        Assert.Equal(4, PlayerPrefs.GetInt("BestScoreToday"));
        Assert.Equal(4, PlayerPrefs.GetInt(StarMapInfo.KEY_HIGHT_SCORE_TESTING));
        Assert.Contains("[leaderboard] submit 4 to HighScores", output.ToString());
        Assert.Equal("4", Text("PopupChart/lblAverageScore"));
        Assert.Equal("4", Text("PopupChart/lblBestScoreAll"));

        Run("click btnReplay");
        Assert.Equal("Main", Engine.LoadedScene);
        WaitForQuestion();
        Answer(false);
        GameObject[] dots = Find("PopupChart/Chart").transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.GetComponent<DotChart>() != null).ToArray();
        // Two games give two dots, and their scores of 4 and 0 average to 2.
        Assert.Equal(2, dots.Length);
        Assert.Equal("2", Text("PopupChart/lblAverageScore"));
        // A dot's label stays hidden until that dot is clicked, and clicking one leaves the others
        // hidden.
        Assert.False(dots[0].GetComponent<DotChart>().textScore.enabled);
        Assert.True(Engine.Click(dots[0]));
        Assert.True(dots[0].GetComponent<DotChart>().textScore.enabled);
        Assert.Equal("4", dots[0].GetComponent<DotChart>().textScore.text);
        Assert.False(dots[1].GetComponent<DotChart>().textScore.enabled);
        Run("click btnFaceBook", "click btnLeaderBoard");
        Assert.Contains("[facebook] post", output.ToString());
        // The chart's leaderboard button shows the board with the best score.
        Assert.Contains("[leaderboard] show HighScores: best", output.ToString());
        Run("click btnBack", "wait 0.5");
        Assert.Equal("MenuGame", Engine.LoadedScene);
        Assert.False(ChartShown);
    }

    [Fact]
    public void BackKeyRestartButtonAndFpsLabelInTheGame()
    {
        UseMap("Back", 10, Config.XiXamType, 0);
        Play("Back");
        Answer(true);
        WaitForQuestion();
        Run("wait 1.2");
        Assert.StartsWith("fps: 5", Text("fps"));
        // Restart begins the same map again, with score and progress back at 0.
        Run("click btnRestart");
        WaitForQuestion();
        Assert.Equal("0", Text("ResultControl/txtScore"));
        Assert.Equal("0/10", Text("TrainingScore/questAnswer"));
        // Escape during the game returns to the menu.
        Run("key Escape");
        Assert.Equal("MenuGame", Engine.LoadedScene);
    }

    [Fact]
    public void LanguageSelectionSetsTheCurrentLanguage()
    {
        Run("scene MenuConfig", "wait 0.1");
        UIPopupList list = Find("LanguageList").GetComponent<UIPopupList>();
        // The list offers two languages and starts on English. Choosing Vietnamese sets it in
        // Localization and saves it under Language.
        Assert.Equal(new[] { "English", "Vietnamese" }, list.items);
        Assert.Equal("English", list.value);
        Run("click LanguageList", "click Vietnamese");
        Assert.Equal("Vietnamese", Localization.instance.currentLanguage);
        Assert.Equal("Vietnamese", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void ComingSoonClosesOnlyAfterItHasFlownIn()
    {
        Start();
        PopupManager.Api.ShowPopup(Popup.POPUP_COMING_SOON);
        // The first close comes while the popup is still flying in and is ignored. A second click
        // after it has landed closes it within 0.6 s.
        Run("click PopupComingSoon/CloseButton", "wait 0.6");
        Assert.True(Active("PopupComingSoon"));
        Run("click PopupComingSoon/CloseButton", "wait 0.6");
        Assert.False(Active("PopupComingSoon"));
    }

    [Fact]
    public void PuzzleTestSceneCutsThePictureIntoPieces()
    {
        Run("scene TestPuzzle", "wait 0.1");
        // The sample piece stays hidden.
        Assert.False(Active("PieceSample"));
        foreach (string piece in new[] { "Container/Piece_0x0", "Container/Piece_1x0" })
        {
            Mesh mesh = Find(piece).GetComponent<MeshFilter>().mesh;
            // Each cut piece has a mesh with one UV per vertex.
            Assert.True(mesh.vertexCount > 0);
            Assert.Equal(mesh.vertexCount, mesh.uv.Length);
        }
        // The first piece sits 200 units left of the container's origin.
        Assert.Equal(-200, Find("Container/Piece_0x0").transform.localPosition.x);
        // The two pieces share the seam at u = 0.5, and a tab shows as UVs reaching past it.
        // Exactly one of the two pieces must carry the tab between them.
        bool leftTab = Find("Container/Piece_0x0").GetComponent<MeshFilter>().mesh.uv.Max(uv => uv.x) > 0.501f;
        bool rightTab = Find("Container/Piece_1x0").GetComponent<MeshFilter>().mesh.uv.Min(uv => uv.x) < 0.499f;
        Assert.NotEqual(leftTab, rightTab);
    }
}
