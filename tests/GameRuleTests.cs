/*
 * Drives the game scene through World's map, play and answer helpers to check the rules for
 * building, timing, scoring and saving questions. A test sets up a map with UseMap or uses a
 * shipped one, starts it with Play, answers with Answer(true) or Answer(false), and calls
 * WaitForQuestion before reading the next question's state. Captured output is searched for the
 * sound lines the audio stub prints. Private fields are read through reflection where a rule lives
 * in hidden state. Config.timeDecreasePerQuestion is changed inside try/finally so that later
 * tests see its old value.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the game screen rests on: GameController and ResultControl.</summary>
public class GameRuleTests : World
{
    /// <summary>
    /// Looked up afresh each time, so it reads the controller of the scene loaded by the latest
    /// Play.
    /// </summary>
    GameController Game { get { return Find("GameController").GetComponent<GameController>(); } }

    /// <summary>
    /// Counts only children whose names end in (Clone), the objects instantiated onto the button,
    /// so the button's own fixed children are left out.
    /// </summary>
    static int AnswerObjects(UIButton button)
    {
        return button.transform.Cast<Transform>().Count(t => t.name.EndsWith("(Clone)"));
    }

    [Theory]
    [InlineData(Config.ImageType, 1)]
    [InlineData(Config.ColorType, 1)]
    [InlineData(Config.ImageContinueType, 3)]
    [InlineData(Config.ColorContinueType, 3)]
    [InlineData(Config.ImageDisappearType, 5)]
    [InlineData(Config.ColorDisappearType, 5)]
    [InlineData(Config.NumberDisappearType, 5)]
    [InlineData(Config.XiXamType, 0)]
    [InlineData(Config.CountType, 1)]
    [InlineData(Config.OperatorType, 11)]
    [InlineData(Config.NumberType, 11)]
    [InlineData(Config.ImageColorDisappearType, 5)]
    [InlineData(Config.CompareType, 11)]
    [InlineData(Config.PuzzleType, 3)]
    [InlineData(Config.ImageColorContinueType, 3)]
    public void EachQuestionTypeIsBuiltAndAnsweredRightThenWrong(int type, int level)
    {
        // Each case builds a one-block map of the given type and level with 5 questions; that 5
        // shows up as the total in 1/5 below.
        UseMap("Type" + type, 5, type, level);
        Play("Type" + type);
        // Each button must hold exactly one answer object for the question.
        Assert.Equal(1, AnswerObjects(Result.leftBtn));
        Assert.Equal(1, AnswerObjects(Result.rightBtn));
        // Some types put their pieces under Question, others under a fresh root named New Game
        // Object; one of the two must hold children.
        Assert.True(Find("Question").transform.childCount > 0 || Engine.All.Any(g => g.name == "New Game Object" && g.transform.childCount > 0));
        Answer(true);
        WaitForQuestion();
        // A right answer scores above 0 and counts as 1 of the 5 questions.
        Assert.NotEqual("0", Text("ResultControl/txtScore"));
        Assert.Equal("1/5", Text("TrainingScore/questAnswer"));
        Answer(false);
        // A wrong answer ends the game and opens the chart, with no error logged along the way.
        Assert.True(ChartShown);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AnswerTimeShrinksEachQuestionDownToTheMinimum()
    {
        int decrease = Config.timeDecreasePerQuestion;
        // A 1000 ms step reaches the floor within two answers: 3000 drops to 2000, then 2000 -
        // 1000 = 1000 would fall under the minimum, so the time stops at 1500.
        Config.timeDecreasePerQuestion = 1000;
        try
        {
            UseMap("Time", 5, Config.XiXamType, 0);
            Play("Time");
            Assert.Equal(3000, Game.TimeAnswer);
            Answer(true);
            WaitForQuestion();
            Assert.Equal(2000, Game.TimeAnswer);
            Answer(true);
            WaitForQuestion();
            Assert.Equal(1500, Game.TimeAnswer);
        }
        finally
        {
            // Config is static and shared by every test, so the old step is put back even when an
            // assertion fails.
            Config.timeDecreasePerQuestion = decrease;
        }
    }

    [Fact]
    public void QuestionsFollowTheBlocksInOrderAndTheMapEnds()
    {
        Map map = UseMap("Blocks", 1, Config.XiXamType, 0);
        // A second block of one question follows the first. Once the first block's single question
        // is answered, its mechanic is expected to be Config.CountType.
        map.Blocks.Add(new TextAsset("{\"Name\":\"Blocks_2\",\"Quantity\":1,\"Mechanics\":[{\"Mechanic\":9,\"Level\":0}]}"));
        Play("Blocks");
        // The first block's question is built under Question, with a piece named hand_ first.
        Assert.StartsWith("hand_", Find("Question").transform.GetChild(0).name);
        Answer(true);
        WaitForQuestion();
        // The second block's question puts nothing under Question, which shows the game has moved
        // on to the next block.
        Assert.False(Find("Question").transform.childCount > 0);
        Assert.Equal(Config.CountType, Game.getCurrenMechanicConfig().ID);
        Answer(true);
        Assert.True(ChartShown);
        // Two blocks of one question each give the 2/2 total, and answering the last one ends the
        // map.
        Assert.Equal("2/2", Text("TrainingScore/questAnswer"));
    }

    /// <summary>
    /// Reads Async's private static _queue by reflection and counts the callbacks still alive,
    /// skipping null slots.
    /// </summary>
    static int LiveCalls()
    {
        var queue = (System.Collections.Generic.List<com.briribex.Callback>)typeof(com.briribex.Async)
            .GetField("_queue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        return queue.Count(c => c != null && c.isAlive);
    }

    [Fact]
    public void OperatorDecoysGiveAnotherResultAndOnlyTheShownPuzzleBlinks()
    {
        UseMap("Operators", 5, Config.OperatorType, 11);
        Play("Operators");
        Run("wait 0.5");
        // Counted once the question has settled. The same count half a second into the next
        // question shows that answering leaves no extra callbacks running, such as a blink on a
        // puzzle no longer shown.
        int calls = LiveCalls();
        Answer(true);
        WaitForQuestion();
        Run("wait 0.5");
        Assert.Equal(calls, LiveCalls());

        MathControlGUI math = Find("MathControl").GetComponent<MathControlGUI>();
        string multiply = MathGUI.instance.listOperator[2].GetComponent<UISprite>().spriteName;
        // The decoy is drawn at random, so 30 draws with the same arguments make a bad pick likely
        // to show; a single draw showing the index 2 operator sprite fails the test.
        for (int i = 0; i < 30; i++)
        {
            math.ShowMathType2GUI(2, 0, 2, 4, 1);
            // rSprite is a private field of ResultControl, read by reflection to get the decoy
            // answer just shown.
            GameObject decoy = (GameObject)typeof(ResultControl).GetField("rSprite", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Result);
            Assert.NotEqual(multiply, decoy.GetComponent<UISprite>().spriteName);
        }
    }

    [Fact]
    public void PuzzleTabsStayInsideThePictureAtEveryGridSize()
    {
        Play("TestingMap");
        // Every UV coordinate of every piece in every grid of lstPuzzle must lie in 0..1, so no
        // tab samples outside the picture.
        foreach (Puzzle puzzle in PuzzleGUI.instance.lstPuzzle.SelectMany(puzzles => puzzles))
            foreach (Mesh mesh in puzzle.lstMesh)
                Assert.All(mesh.uv, uv => Assert.True(uv.x >= 0 && uv.x <= 1 && uv.y >= 0 && uv.y <= 1));
    }

    [Fact]
    public void EndOfAGameSavesBestsOnlyWhenBeatenAndTheTutorialEndsBeginnerMode()
    {
        // Four seconds into the tutorial map, its end has turned beginner mode off.
        Play("Tutorial_Map");
        Run("wait 4");
        Assert.False(Config.IsBeginer);

        // Two quick right answers score 4 + 4 = 8 before the wrong answer ends the game, and 8
        // becomes the day's best.
        Play("TestingMap");
        Answer(true);
        WaitForQuestion();
        Answer(true);
        WaitForQuestion();
        Answer(false);
        Assert.Equal(8, PlayerPrefs.GetInt("BestScoreToday"));
        // A second game lost at once scores 0, which leaves every saved best at 8 and keeps 8 as
        // the one testing score.
        Play("TestingMap");
        Answer(false);
        Assert.Equal(8, PlayerPrefs.GetInt("BestScoreToday"));
        Assert.Equal(8, PlayerPrefs.GetInt(StarMapInfo.KEY_HIGHT_SCORE_TESTING));
        Assert.Equal(8, ScoreControl.getAllScoreTesting().Single().Score);

        UseMap("Stars", 5, Config.XiXamType, 0);
        // chapterName and currentMap choose the key the stars are saved under, here
        // KEY_STAR_CHAPTER + _9.
        Model.chapterName = "_9";
        Model.currentMap = 1;
        Play("Stars");
        Answer(true);
        WaitForQuestion();
        Answer(false);
        // One right answer earns the star list [0,1]; the later game, lost at once, leaves it
        // unchanged.
        Assert.Equal("[0,1]", PlayerPrefs.GetString(StarMapInfo.KEY_STAR_CHAPTER + "_9"));
        Play("Stars");
        Answer(false);
        Assert.Equal("[0,1]", PlayerPrefs.GetString(StarMapInfo.KEY_STAR_CHAPTER + "_9"));
    }

    [Fact]
    public void SpeedGivesFourThreeTwoOrOnePoints()
    {
        UseMap("Speed", 5, Config.XiXamType, 0);
        Play("Speed");
        int last = 0;
        // Each step answers right after a longer wait: 0.5 s gives 4 points with amazing, 1.2 s
        // gives 3 with excellent, 1.9 s gives 2 with good and 2.4 s gives 1 with right.
        foreach (var step in new[] { new { wait = 0.5f, points = 4, sound = "amazing" }, new { wait = 1.2f, points = 3, sound = "excellent" },
                                     new { wait = 1.9f, points = 2, sound = "good" }, new { wait = 2.4f, points = 1, sound = "right" } })
        {
            // The invariant culture keeps the decimal point, so the command reads wait 0.5 under
            // any machine locale.
            Run("wait " + step.wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Only output written after this point is searched, so an earlier step's sound cannot
            // satisfy the check.
            int before = output.ToString().Length;
            Run("press " + (LeftIsRight ? "LeftButton" : "RightButton"));
            Assert.Contains("[sound] play " + step.sound, output.ToString().Substring(before));
            WaitForQuestion();
            // The score is a running total, so each step's points are its difference from the last
            // total.
            int score = int.Parse(Text("ResultControl/txtScore"));
            Assert.Equal(step.points, score - last);
            last = score;
        }
    }

    [Fact]
    public void TimeBarChangesColourAndATimeoutEndsTheGameOnce()
    {
        UseMap("Timeout", 5, Config.XiXamType, 0);
        Play("Timeout");
        UISprite bar = Find("ResultControl/TimeBar/Foreground").GetComponent<UISprite>();
        // The bar starts in the first colour and has switched to the second by 1.2 s.
        Assert.Equal(Result.timerBarColor[0], bar.color);
        Run("wait 1.2");
        Assert.Equal(Result.timerBarColor[1], bar.color);
        // By 2.1 s, the looping out-of-time warning has started.
        Run("wait 0.9");
        Assert.Contains("[sound] play tit_outtime (loop)", output.ToString());
        Run("wait 1.5");
        // At 3.6 s time has run out: the chart is up and the wrong sound has played exactly once,
        // counted by splitting the output on it.
        Assert.True(ChartShown);
        Assert.Equal(1, output.ToString().Split("[sound] play wrong").Length - 1);
        Assert.Single(ScoreControl.GetChartScore("Timeout").lstScore);
        // Presses after the timeout add no second score to the chart.
        Run("press LeftButton", "press RightButton", "wait 1");
        Assert.Single(ScoreControl.GetChartScore("Timeout").lstScore);
    }
}
