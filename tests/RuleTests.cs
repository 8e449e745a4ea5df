/*
 * Tests the game's lower-level rules, each starting from the fresh statics, PlayerPrefs file and
 * captured console that the World constructor sets up. Score tests write through ScoreControl,
 * then clear its in-memory lists so the next read must rebuild from what was saved. The math test
 * draws 200 questions at each of twelve levels. Settings and view tests drive real objects through
 * Run commands and Engine frames, and the Async test advances the engine clock in measured steps
 * to pin down the exact order in which callbacks fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.briribex;
using UnityEngine;
using Xunit;

/// <summary>The rules under the other jobs: scores, numbers, data, settings, scheduling and views.</summary>
public class RuleTests : World
{
    [Fact]
    public void ScoreSavesReplaceTheSameDaysBestInPlaceAndRefuseAnEmptyMap()
    {
        // Saving 5 and then 8 for the same map and key leaves one entry holding 8, so a higher
        // score replaces the earlier one in place.
        Assert.True(ScoreControl.save(new PlayerScore("Count", "_1", 5)));
        Assert.True(ScoreControl.save(new PlayerScore("Count", "_1", 8)));
        Assert.Equal(8, ScoreControl.getAll().Single().Score);
        // A lower score of 3 is still accepted, but it is kept as a second entry, which the [8, 3]
        // check below confirms; the empty map name is refused.
        Assert.True(ScoreControl.save(new PlayerScore("Count", "_1", 3)));
        Assert.False(ScoreControl.save(new PlayerScore("", "_1", 9)));
        // Emptying the cache forces getAll to rebuild from stored data, so these checks cover what
        // was persisted and not just the list in memory.
        ScoreControl.lstCache.Clear();
        Assert.Equal(new[] { 8, 3 }, ScoreControl.getAll().Select(s => s.Score));
        Assert.Equal(8, ScoreControl.getBest("Count", "_1").Score);
        // A map with no saved score still gets a score object, with 0 as its score.
        Assert.Equal(0, ScoreControl.getBest("Memory", "_2").Score);
    }

    [Fact]
    public void ChartScoresKeepTheLastThirtyAndTheBest()
    {
        ScoreControl.SaveChartScore(100, "Count");
        // Thirty more saves after the 100 push it out of the list: the kept scores are 1 to 30,
        // whose sum is 465, yet the best score stays 100.
        for (int i = 1; i <= ChartScore.MAX_SCORE_SAVE; i++) ScoreControl.SaveChartScore(i, "Count");
        // Clearing the chart list between saves makes each chart reload from storage, so the Count
        // and Puzzle entries are shown to persist side by side.
        ScoreControl.lstChartScores.Clear();
        ScoreControl.SaveChartScore(7, "Puzzle");
        ScoreControl.lstChartScores.Clear();
        ChartScore chart = ScoreControl.GetChartScore("Count");
        Assert.Equal(Enumerable.Range(1, ChartScore.MAX_SCORE_SAVE), chart.lstScore);
        Assert.Equal(100, chart.BestScore);
        Assert.Equal(465, chart.GetTotalScore());
        Assert.Equal(7, ScoreControl.getBestChartScore("Puzzle"));
        Assert.Equal(0, ScoreControl.getBestChartScore("Memory"));
    }

    [Fact]
    public void TestingDaysShiftPastTheMaximumAndTodaysBestResetsOnANewDay()
    {
        // Day d is dated d − 11 days from today, so the newest entry is yesterday and no entry
        // belongs to today.
        for (int day = 1; day <= ScoreControl.MAX_DAYS_SCORE; day++)
            ScoreControl.lstCacheTesting.Add(new PlayerScoreTesting(day, "TestingMap", "", day) { CreateDate = DateTime.Now.Date.AddDays(day - 11) });
        ScoreControl.saveCacheTesting();
        PlayerPrefs.SetInt("BestScoreToday", 7);
        // The preset best of 7 comes back as 0, because none of the stored days is today.
        ScoreControl.reloadCacheTestingScore();
        Assert.Equal(0, Model.BestScoreToday);

        // Making today drops day 1 and renumbers the rest as 1 to 9, so the first entry now holds
        // the old day-2 score of 2. Today takes the top day number, which these checks imply is
        // ten, and it is not yet in the list.
        PlayerScoreTesting today = ScoreControl.CalcGetBestScoreToday();
        Assert.Equal(ScoreControl.MAX_DAYS_SCORE, today.Days);
        Assert.Equal(Enumerable.Range(1, 9), ScoreControl.lstCacheTesting.Select(s => s.Days));
        Assert.Equal(2, ScoreControl.lstCacheTesting[0].Score);
        today.Score = 12;
        // Once today is saved, a reload has the full count of days, with today last.
        ScoreControl.saveScoreTestingBestToday(today);
        ScoreControl.lstCacheTesting.Clear();
        Assert.Equal(12, ScoreControl.getAllScoreTesting().Last().Score);
        Assert.Equal(ScoreControl.MAX_DAYS_SCORE, ScoreControl.getAllScoreTesting().Count);
    }

    [Fact]
    public void MathNumbersStayInsideTheNumberSpritesAtEveryLevel()
    {
        var others = new HashSet<int>();
        for (int level = 0; level < 12; level++)
        {
            for (int i = 0; i < 200; i++)
            {
                int num1 = MathInit.instance.RandomNum1Multy(level);
                Num2AndResult multy = MathInit.instance.getRandomNum2AndResultMultyBy(num1, level);
                Assert.Equal(num1 * multy.num2, multy.result);
                Assert.InRange(multy.result, Config.minNumber, Config.maxNumber);
                num1 = MathInit.instance.RandomNum1Devide(level);
                // Division is drawn at level 0 whatever the outer level; the checks only need num2
                // to divide num1 exactly, so the result is a whole number.
                Num2AndResult divide = MathInit.instance.getRandomNum2AndResultDevideBy(num1, 0);
                Assert.InRange(num1, 1, Config.maxNumber);
                Assert.True(divide.num2 >= 1 && num1 % divide.num2 == 0);
                Assert.Equal(num1 / divide.num2, divide.result);
                int plus1 = MathPlus.RandomPlusSpecialNum1(level);
                // Each wrong sum must differ from its draw. The set below must collect more than
                // one distinct value over all 2,400 draws, so a fixed offset would fail.
                int other = MathPlus.GetOtherResult(plus1);
                Assert.NotEqual(plus1, other);
                others.Add(other);
                int sum = MathPlus.getRandomResult(plus1, level);
                // The second addend is derived from the sum and must stay within the sprite range,
                // as the sum itself must.
                Assert.InRange(MathPlus.getNum2(plus1, sum), 0, Config.maxNumber);
                Assert.InRange(sum, 0, Config.maxNumber);
                int minus1 = MathSubtract.RandomSpecialNum1(level);
                Assert.InRange(MathSubtract.getResult(minus1, MathSubtract.RandomNum2(minus1, level)), 0, Config.maxNumber);
            }
        }
        Assert.True(others.Count > 1);
    }

    [Fact]
    public void ShippedDataResolvesEveryBlockMechanicLevelAndChapterMap()
    {
        List<Map> maps = MapControl.getAll();
        Assert.Equal(11, maps.Count);
        foreach (Map map in maps)
        {
            TextAsset data = (TextAsset)Resources.Load("Map/" + map.Name, typeof(TextAsset));
            // Each map's block count must match the Blocks array in its JSON resource under Map/.
            Assert.Equal(((ArrayList)data.text.hashtableFromJson()["Blocks"]).Count, map.Blocks.Count);
            foreach (TextAsset blockData in map.Blocks)
            {
                Block block = BlockControl.get(blockData.name);
                Assert.True(block.Quantity > 0);
                foreach (Mechanic mechanic in block.Mechanics)
                    Assert.InRange(mechanic.Level, 0, MechanicConfigControl.get(mechanic.ID).Level - 1);
            }
        }
        Assert.Equal(Enumerable.Range(1, 15), MechanicConfigControl.getAll().Select(c => c.ID).OrderBy(i => i));
        // There are two chapters, holding six maps and three maps.
        Assert.Equal(new[] { 6, 3 }, ChapterControl.getAll().Select(c => c.Maps.Count));
        Assert.Throws<InvalidOperationException>(() => MapControl.get("Nowhere"));
    }

    [Fact]
    public void SettingsCloseOnlyAfterFlyingInAndEveryCloseSavesTheFlags()
    {
        Start();
        // A close clicked before the 0.5 s fly-in has finished is ignored, so the popup and its
        // flag both stay up.
        Run("click btnSetting", "click CloseButton", "wait 0.5");
        Assert.True(Active("PopupSetting"));
        Assert.True(DataLoader.isShowingPopupSetting);
        foreach (string close in new[] { "click CloseButton", "click BackButton", "key Escape" })
        {
            // Each of the three close routes toggles music once, so music ends up off after the
            // loop, and each close must store the current flag.
            Run("click btnSetting", "wait 0.5", "click btnMusic", close, "wait 0.5");
            Assert.False(Active("PopupSetting"));
            Assert.False(DataLoader.isShowingPopupSetting);
            Assert.Equal(SoundManager.isPlayingMusic ? 1 : 0, PlayerPrefs.GetInt(SoundManager.KEY_PLAYING_MUSIC));
        }
        Assert.False(SoundManager.isPlayingMusic);
        Run("click btnSetting", "wait 0.5", "click btnSound", "click btnTop", "key Escape");
        // Only the console output after the leaderboard button is checked, and with sound muted it
        // must contain no button sound.
        Assert.DoesNotContain("[sound] play button", output.ToString().Split("[leaderboard]").Last());
        Assert.Equal(0, PlayerPrefs.GetInt(SoundManager.KEY_PLAYING_SOUND));
    }

    [Fact]
    public void AsyncCallsRepeatPersistAndDieByIdOrGroup()
    {
        var fired = new List<string>();
        Async.Call(() => fired.Add("once"), 0.6f);
        // The first call fires at 0.1 s and Repeat adds two more at 0.2 s spacing, so the calls
        // land at 0.1, 0.3 and 0.5 s.
        Async.Call(() => fired.Add("repeat"), 0.1f).Repeat(2, 0.2f);
        Async.Call(() => fired.Add("killed"), 0.3f, "byId");
        Async.Call(() => fired.Add("grouped"), 0.3f).Group("g");
        Async.Call(() => fired.Add("replaced"), 0.3f, "same");
        // Reusing the id "same" cancels the earlier call, so only the one at 0.4 s fires.
        Async.Call(() => fired.Add("replacement"), 0.4f, "same");
        Async.KillCallById("byId");
        Async.KillCallByGroup("g");
        Engine.Run(0.2f);
        Assert.Equal(new[] { "repeat" }, fired);
        Engine.Run(1f);
        // By 1.2 s the order is repeat at 0.1, repeat at 0.3, replacement at 0.4, repeat at 0.5,
        // and once at 0.6.
        Assert.Equal(new[] { "repeat", "repeat", "replacement", "repeat", "once" }, fired);
        Async.Call(() => fired.Add("later"), 5f);
        Async.Call(() => fired.Add("stopped"), 0f, "reused").Stop();
        Engine.Run(0.1f);
        // A stopped call's id can be used again, and the new call under that id still fires.
        Async.Call(() => fired.Add("reused"), 0f, "reused");
        Engine.Run(0.1f);
        Assert.Equal("reused", fired.Last());

        int ticks = 0;
        TimeCounter counter = new TimeCounter().Init(0.25f, () => ticks++);
        Engine.Run(0.6f);
        Assert.Equal(0, ticks);
        counter.Start();
        Engine.Run(1.1f);
        // Five ticks in 1.1 s at 0.25 s spacing means ticks at 0, 0.25, 0.5, 0.75 and 1.0, so one
        // tick comes right after Start.
        Assert.Equal(5, ticks);
        counter.Stop();
        Async.KillAllCalls();
        Engine.Run(0.6f);
        Assert.Equal(5, ticks);
        counter.Start();
        Engine.Run(0.2f);
        // After a restart, 0.2 s is shorter than one interval yet still gives one tick, which
        // again shows the tick right after Start.
        Assert.Equal(6, ticks);
        counter.Stop();
    }

    class Views : StateView { }
    class View : BaseView
    {
        public List<string> calls = new List<string>();
        /// <summary>
        /// Records each hook, including the state data passed in, so the test can see which view
        /// was shown and with what data.
        /// </summary>
        public override void OnAfterShow() { calls.Add("show " + StateData<string>()); }
        public override void OnAfterHide() { calls.Add("hide"); }
    }

    [Fact]
    public void StateViewShowsOneChildViewAtATime()
    {
        Views views = new GameObject("views").AddComponent<Views>();
        GameObject fader = new GameObject("fader");
        fader.transform.parent = views.transform;
        View a = new GameObject("a").AddComponent<View>(), b = new GameObject("b").AddComponent<View>();
        a.transform.parent = views.transform;
        b.transform.parent = views.transform;
        views.SetState("a", "data");
        // Showing a view also switches on the fader child, which is not itself a view.
        Assert.True(a.gameObject.activeSelf && fader.activeSelf);
        Assert.Equal("show data", a.calls.Single());
        views.state = "b";
        Assert.False(a.gameObject.activeSelf);
        Assert.True(b.gameObject.activeSelf);
        Assert.Same(b, views.view);
        // A state with no matching child hides every view, turns the fader off and clears the
        // current view.
        views.state = "missing";
        Assert.False(b.gameObject.activeSelf || fader.activeSelf);
        Assert.Null(views.view);
    }

    [Fact]
    public void GeneratedPositionsDoNotOverlap()
    {
        for (int i = 0; i < 40; i++)
        {
            PostionGenerator.lstPosRandom.Clear();
            // Each rebuild of the random position list must yield at least ten positions.
            Assert.True(PostionGenerator.GetLisPosRandom().Count >= 10);
        }
        List<Vector2> positions = PostionGenerator.StartCreate(10, 210, 210, 280, 800);
        Assert.True(positions.Count >= 5);
        foreach (Vector2 p in positions)
        {
            // Centres stay half of 210, that is 105, inside x ±540 and y −160 to 680.
            Assert.InRange(p.x, -540 + 105, 540 - 105);
            Assert.InRange(p.y, -160 + 105, 680 - 105);
            foreach (Vector2 q in positions.Where(q => !q.Equals(p)))
                Assert.True(Math.Abs(p.x - q.x) >= 210 || Math.Abs(p.y - q.y) >= 210);
        }
    }

    class Quad : TextureView
    {
        /// <summary>
        /// Gives the test access to the protected RefreshMesh.
        /// </summary>
        public void Refresh(Rect rect) { RefreshMesh(rect); }
    }

    [Fact]
    public void HelpersDrawLinesBuildQuadsAndConvertJson()
    {
        Color before = GUI.color;
        Drawing.DrawLine(new Vector2(0, 0), new Vector2(3, 4), Color.red, 2);
        Assert.Equal(Color.red, GUI.drawnColor);
        Assert.Equal(before, GUI.color);
        Assert.Equal(Matrix4x4.identity.MultiplyPoint(Vector3.one), GUI.matrix.MultiplyPoint(Vector3.one));
        Vector3 start = GUI.drawnMatrix.MultiplyPoint(new Vector3(0, 0.5f)), end = GUI.drawnMatrix.MultiplyPoint(new Vector3(1, 0.5f));
        // A line from (0,0) to (3,4) is 5 long by the 3-4-5 triangle, so the drawn matrix
        // stretches unit x to 5 and unit y to the width of 2.
        Assert.Equal(5, (end - start).magnitude, 3);
        Assert.Equal(2, (GUI.drawnMatrix.MultiplyPoint(new Vector3(0, 1)) - GUI.drawnMatrix.MultiplyPoint(Vector3.zero)).magnitude, 3);

        Quad quad = new GameObject("quad").AddComponent<Quad>();
        quad.texture = new Texture2D(4, 4);
        quad.Refresh(new Rect(0, 0, 2, 1));
        Mesh mesh = quad.GetComponent<MeshFilter>().sharedMesh;
        // The vertex for the corner (2,1) sits at y −1, so the mesh grows downward from the rect's
        // origin.
        Assert.Equal(new Vector3(2, -1, 0), mesh.vertices[2]);
        Assert.Equal(new Vector2(0, 1), mesh.uv[0]);
        Assert.Same(quad.texture, quad.GetComponent<MeshRenderer>().material.mainTexture);
        quad.texture = null;
        quad.Refresh(new Rect(0, 0, 2, 1));
        // With no texture, a refresh removes the renderer.
        Assert.Null(quad.GetComponent<MeshRenderer>());

        Hashtable table = new Hashtable { { "a", new ArrayList { 1, "x", true } } }.toJson().hashtableFromJson();
        // After the round trip, numbers come back as doubles, and re-encoding writes 1.0 as 1.
        Assert.Equal(new ArrayList { 1.0, "x", true }, table["a"]);
        Assert.Equal("{\"a\":[1,\"x\",true]}", table.toJson());
        // A JSON object parsed as an array gives null.
        Assert.Null("{\"a\":1}".arrayListFromJson());
        Assert.Equal("{\"k\":\"v\"}", new Dictionary<string, string> { { "k", "v" } }.toJson());

        Assert.True(new BillingResult(0, "ok").isSuccess);
        Assert.True(new BillingResult(7, "refused", new GooglePurchaseTemplate()).isFailure);
        // Edges are equal whatever the order of their ends.
        Assert.True(new Edge(1, 2).Equals(new Edge(2, 1)));
        Assert.False(new Edge(1, 2).Equals(new Edge(1, 3)));
        Assert.True(new Point(1.5, 2).Equals2D(new Point(1.5, 2)));
    }
}
