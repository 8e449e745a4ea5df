/*
 * Builds the end-of-game score chart popup and wires its buttons. On each Show it reads the
 * current map's saved scores and clears containerChart. It then draws the axes, gridlines and
 * labels, places one dot per saved score and links neighbouring dots with rotated line sprites.
 * Last it fills the score labels, tweens the popup in and submits the player's score to the
 * leaderboard. Geometry is shared through fields: DrawVerticalLine sets distanceBot and
 * CalcHightestScore sets HightestScore, and DrawDot reads both, so the background must be drawn
 * before the dots.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChartPopup : Popup {

    public UIButton btnBack;
    public UIButton btnFaceBook;
    public UIButton btnReplay;
    public UIButton btnLeaderBoard;
    public UILabel lblAverageScore;
    public UILabel lblCurrentScore;
    public UILabel lblBestScoreAll;

    public GameObject dotChart;
    public GameObject lineRefap;
    public GameObject lineChart;
    public UILabel text;

    public GameObject containerChart;

    public PopupManager popupManager;

    private int AverageScore = 0;
    private int HightScoreInList = 0;
    private List<int> scores;
    /// <summary>
    /// Axis maximum, the best score rounded up to the next multiple of ten by CalcHightestScore.
    /// </summary>
    private int HightestScore;

    private List<UISprite> dotcharts;

    /// <summary>
    /// The left axis is the line sprite rotated 90 degrees; taking its position as its centre,
    /// width 600 around y -190 spans y -490 to 110.
    /// </summary>
    private float lineLeftX = -520, lineLeftY = -190;
    private int lineLeftWidth = 600;
    /// <summary>
    /// Vertical gap between the two horizontal gridlines; twice this, 500 units, is the height that
    /// maps to HightestScore.
    /// </summary>
    private float distanceLeft = 250;

    /// <summary>
    /// Taking the position as the centre, the bottom axis spans x -520 to 500, so both axes meet at
    /// (-520, -490).
    /// </summary>
    private float lineBotX = -10, lineBotY = -490;
    private int lineBotWidth = 1020;
    /// <summary>
    /// Horizontal step between columns; DrawVerticalLine overwrites this starting value before any
    /// dot is placed.
    /// </summary>
    private float distanceBot = 90;

    private int maxColumn = 30;

    public override void Show(object data = null)
    {
        btnFaceBook.GetComponent<UIPlayAnimation>().enabled = false;
        btnLeaderBoard.GetComponent<UIPlayAnimation>().enabled = false;

        // Each handler is removed before it is added, so showing the popup again does not attach
        // it twice.
        if (btnReplay != null) {
            UIEventListener.Get(btnReplay.gameObject).onClick -= handleReplay;
            UIEventListener.Get(btnReplay.gameObject).onClick += handleReplay;
        }

        if (btnFaceBook != null) {
            UIEventListener.Get(btnFaceBook.gameObject).onClick -= handleShareFaceboook;
            UIEventListener.Get(btnFaceBook.gameObject).onClick += handleShareFaceboook;
        }

        if (btnBack != null) {
            UIEventListener.Get(btnBack.gameObject).onClick -= handleBackToMenu;
            UIEventListener.Get(btnBack.gameObject).onClick += handleBackToMenu;
        }
        //alway display this button
        if (btnLeaderBoard != null) {
            UIEventListener.Get(btnLeaderBoard.gameObject).onClick -= handleShowScore;
            UIEventListener.Get(btnLeaderBoard.gameObject).onClick += handleShowScore;
        }

        // Order matters: GetAllInfos fills scores and HightScoreInList for DrawChart, and
        // base.Show activates and tweens the popup after its contents are built.
        GetAllInfos();
        DrawChart();
        UpdateInfo();
        base.Show(data);
        // The score is submitted on every Show, together with the click sound.
        handleSubmitScore();
    }

    void handleReplay(GameObject go)
    {   
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Replay");
		}
        // Hiding through the manager also drops this popup from ListPopupShowing before the scene
        // loads.
        popupManager.HidePopup(this);
        SoundManager.PlaySound(KAudioClip.BUTTON);
        GoogleAdsController.Hide();
        Application.LoadLevel("Main");
    }

    void handleShareFaceboook(GameObject go)
    {
        SoundManager.PlaySound(KAudioClip.BUTTON);
        string message = "Check your reflex and train your brain with Right Or Wrong game !";
        FacebookController.PostWithAuthCheck(message);
    }

    void handleBackToMenu(GameObject go)
    {
        popupManager.HidePopup(this);
        SoundManager.PlaySound(KAudioClip.BUTTON);
        GoogleAdsController.Hide();
        Application.LoadLevel("MenuGame");
    }

    void handleSubmitScore()
    {
        SoundManager.PlaySound(KAudioClip.BUTTON);
        // TestingMap posts to the HighScores board; every other map uses its own name as the board
        // id.
        if (Model.MapName == "TestingMap")
        {
            LeaderBoardController.SubmitScore("HighScores", Model.playerInfo.GetScore());
        }
        else
        {
            LeaderBoardController.SubmitScore(Model.MapName, Model.playerInfo.GetScore());
        }
    }

    void handleShowScore(GameObject go)
    {
        SoundManager.PlaySound(KAudioClip.BUTTON);
        // Same board choice as handleSubmitScore.
        if (Model.MapName == "TestingMap")
        {
            LeaderBoardController.ShowLeaderBoardsUI("HighScores");
        }
        else
        {
            LeaderBoardController.ShowLeaderBoardsUI(Model.MapName);
        }
    }

    void GetAllInfos()
    {
        int totalScore = 0;
        ChartScore chartScores = ScoreControl.GetChartScore(Model.MapName);
        scores = chartScores.lstScore;
        totalScore = chartScores.GetTotalScore();

        HightScoreInList = chartScores.BestScore;
        // Integer division truncates: a total of 125 over 4 games gives 31.
        AverageScore = totalScore / scores.Count;
    }

    void DrawChart()
    {
        // The popup is kept across scenes, so the last game's chart is cleared first.
        foreach (Transform child in containerChart.transform)
        {
            // Destroy takes effect at the end of the frame, so the old children are still under
            // the container while the new chart is added.
            Destroy(child.gameObject);
        }
        DrawLineBG(HightScoreInList);
        DrawDot(scores);
        DrawLineDot();
    }

    void UpdateInfo()
    {
        lblCurrentScore.text = Model.playerInfo.GetScore().ToString();
        lblAverageScore.text = AverageScore.ToString();
        // This label shows ScoreControl's best for the map, while the chart's scale comes from
        // HightScoreInList.
        lblBestScoreAll.text = ScoreControl.getBestChartScore(Model.MapName).ToString();
    }

    void DrawLineBG(int HightScoreInList)
    {
        CalcHightestScore(HightScoreInList);
            
        // Both axes use the same line sprite, rotated 90 degrees for the left axis and unrotated
        // for the bottom one.
        DrawLine(Quaternion.Euler(0, 0, 90), new Vector3(lineLeftX, lineLeftY, 0), lineLeftWidth);
        DrawLine(Quaternion.Euler(0, 0, 0), new Vector3(lineBotX, lineBotY, 0), lineBotWidth);

        DrawVerticalLine();

        DrawHorizontal();
    }

    void CalcHightestScore(int bestScore)
    {
        // Adds the gap to the next ten: 47 gives 47 + 3 = 50, an exact 50 gives 60, and 0 gives
        // 10.
        int numberTen = bestScore % 10;
        HightestScore = bestScore + (10 - numberTen);
    }

    void DrawVerticalLine()
    {
        // Spreads MAX_SCORE_SAVE columns across the bottom axis width; DrawDot reuses this step so
        // each dot sits on a gridline.
        distanceBot = lineBotWidth / ChartScore.MAX_SCORE_SAVE;
        // The first gridline is one step right of the left axis, not on it.
        float X = lineLeftX + distanceBot, Y = lineLeftY;
        // -190 - 300 - 40 puts the column labels at y -530, 40 below where the axes meet.
        float textY = Y - lineLeftWidth / 2 - 40;
        // The origin gets a 0 label under the left axis.
        DrawText(new Vector3(lineLeftX , textY, 0), "0", UIWidget.Pivot.Center);

        Vector3 pos = new Vector3(X, Y, 0);
        for (int i = 0; i < ChartScore.MAX_SCORE_SAVE; i++)
        {
            DrawLine(Quaternion.Euler(0, 0, 90), pos, lineLeftWidth);
            // Only every fifteenth column is numbered: 15, 30 and so on.
            if ((i + 1) % 15 == 0)
            {
                DrawText(new Vector3(pos.x ,textY, 0), (i + 1).ToString(), UIWidget.Pivot.Center);
            }
            pos += new Vector3(distanceBot, 0, 0);
        }

        pos -= new Vector3(distanceBot, 0, 0);
        pos += new Vector3(70, 0, 0);
    }

    void DrawHorizontal()
    {
        // The gridlines sit at y -240 and 10, one and two steps above the bottom axis.
        float X = lineBotX, Y = lineBotY + distanceLeft;
        // -10 - 510 = -520 left-aligns the value labels with the left axis.
        float textX = X - lineBotWidth / 2;
        string content = string.Empty;
        Vector3 pos = new Vector3(X, Y, 0);
        for (int i = 0; i < 2; i++)
        {
            DrawLine(Quaternion.Euler(0, 0, 0), pos, lineBotWidth);
            // Labels are half and all of HightestScore, so 50 gives 25 and 50; since HightestScore
            // is a multiple of ten, the integer halving drops nothing.
            content = ((i + 1) * HightestScore / 2).ToString();
            DrawText(new Vector3(textX, pos.y + 20, 0), content, UIWidget.Pivot.Left);
            pos += new Vector3(0, distanceLeft, 0);
        }

        // Steps back to the top gridline at y 10 and then 40 up, so the Score caption lands at y
        // 70 above the top value.
        pos -= new Vector3(0, distanceLeft, 0);
        pos += new Vector3(0, 40, 0);
        DrawText(new Vector3(textX, pos.y + 20, 0),  "Score" , UIWidget.Pivot.Left);

    }

    void DrawText(Vector3 position, string content, UIWidget.Pivot pivote = UIWidget.Pivot.Center)
    {
        // Copies the template label and sets its position after parenting, so the coordinates are
        // relative to containerChart.
        UILabel label = Instantiate(text, Vector3.one, Quaternion.Euler(0, 0, 0)) as UILabel;
        label.transform.parent = containerChart.transform;
        label.pivot = pivote;
        label.MakePixelPerfect();
        label.transform.localPosition = position;
        label.text = content;
    }
    // Draw line coordinate
    void DrawLine(Quaternion rotation, Vector3 position, int width)
    {
        // Rotation and position are set as local values once the line is parented to
        // containerChart, and the width is assigned after MakePixelPerfect so the stretch is kept.
        GameObject line = Instantiate(lineChart, Vector3.zero, lineChart.transform.rotation) as GameObject;
        line.transform.parent = containerChart.transform;
        line.transform.localRotation = rotation;
        line.transform.localPosition = position;
        UISprite uisprite = line.GetComponent<UISprite>();
        uisprite.MakePixelPerfect();
        uisprite.width = width;
    }

    void DrawDot(List<int> scores)
    {
        int countScore = scores.Count;
        dotcharts = new List<UISprite>();

        // Starts at the first gridline and uses the distanceBot set by DrawVerticalLine, so
        // DrawLineBG must run first.
        float X = lineLeftX + distanceBot;
 
        Vector3 pos = new Vector3(X, 0, 0);
        float Y = 0;

        for (int n = 0; n < countScore; n++)
        {
            //Draw dot chart
            GameObject _dotChart = Instantiate(dotChart, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
            
            _dotChart.transform.parent = containerChart.transform;
            UISprite uiSprite = _dotChart.GetComponent<UISprite>();
            uiSprite.MakePixelPerfect();

            // The 500 units above the bottom axis span 0 to HightestScore: with HightestScore 50,
            // a score of 25 lands at -490 + 10 * 25 = -240, on the lower gridline.
            Y = lineBotY + distanceLeft * 2 / HightestScore * scores[n];
            _dotChart.transform.localPosition = new Vector3 (pos.x, Y, 0);
            pos += new Vector3(distanceBot, 0, 0);

            DotChart dotchart = _dotChart.GetComponent<DotChart>();
            dotchart.UpdateTextScore(scores[n]);
            // Each dot gets a back-reference to this popup.
            dotchart.chartPopup = this;

            // The last score in the list calls UpdateGuiBestScore, while every earlier dot hides
            // its score text.
            if (n == countScore - 1)
            {
                dotchart.UpdateGuiBestScore();
            }
            else
            {
                dotchart.HideScore();
            }

            // The sprites are kept in draw order for DrawLineDot and HideAllScore.
            dotcharts.Add(uiSprite);
        }
    }

    void DrawLineDot()
    {
        int countDot = dotcharts.Count;
        // One segment per adjacent pair, so n dots give n - 1 segments and a single dot gives
        // none.
        for (int i = 0; i < countDot - 1; i++)
        {
            //Draw reflep line chart 
            GameObject _lineRefap = Instantiate(lineRefap, Vector3.zero, Quaternion.Euler(0, 0, 0)) as GameObject;
            _lineRefap.transform.parent = containerChart.transform;
            UISprite uiSpriteLine = _lineRefap.GetComponent<UISprite>();
            uiSpriteLine.MakePixelPerfect();

            DrawLine(dotcharts[i], dotcharts[i + 1], uiSpriteLine);
        }
    }

    void DrawLine(UISprite Dot1, UISprite Dot2, UISprite line)
    {
        // The segment is centred between the dots and as long as their distance: dots at (0, 0)
        // and (90, 120) give width 90, height 120, length 150 and a centre at (45, 60).
        float width = Mathf.Abs(Dot1.transform.localPosition.x - Dot2.transform.localPosition.x);
        float height = Mathf.Abs(Dot1.transform.localPosition.y - Dot2.transform.localPosition.y);
        float lineLen = Mathf.Sqrt(width * width + height * height);
        line.transform.localPosition = Dot1.transform.localPosition;

        // The sign checks move the centre from Dot1 toward Dot2 on each axis.
        if (Dot1.transform.localPosition.x > Dot2.transform.localPosition.x)
        {
            line.transform.localPosition -= new Vector3(width / 2, 0, 0);
        }
        else
        {
            line.transform.localPosition += new Vector3(width / 2, 0, 0);
        }
        if (Dot1.transform.localPosition.y > Dot2.transform.localPosition.y)
        {
            line.transform.localPosition -= new Vector3(0, height / 2, 0);
        }
        else
        {
            line.transform.localPosition += new Vector3(0, height / 2, 0);
        }
        CalcRotation(Dot1, Dot2, line, width, height, lineLen);
    }

    void CalcRotation(UISprite Dot1, UISprite Dot2, UISprite line, float width, float height, float lineLen)
    {
        float x1 = Dot1.transform.localPosition.x, x2 = Dot2.transform.localPosition.x;
        float y1 = Dot1.transform.localPosition.y, y2 = Dot2.transform.localPosition.y;

        // Asin gives the angle from horizontal, from 0 to 90 degrees; for the 90 by 120 pair that
        // is about 53.13.
        float radian = Mathf.Asin(Mathf.Abs(height) / Mathf.Abs(lineLen));
        float angle = radian * Mathf.Rad2Deg;
        // Get Rotation
        float rot = (x1 < x2) ? ((y1 > y2) ? 360 - angle : angle) : ((y1 > y2) ? angle : 360 - angle) ;

        // Rising left to right keeps the angle and falling uses 360 minus it; with Dot1 on the
        // right the cases swap, so the same slope results either way.
        line.transform.localRotation = Quaternion.Euler(0, 0, rot);
        // The length is truncated to whole units for the sprite width.
        line.width = (int)lineLen;
    }

    /// <summary>
    /// Resets each dot from the last DrawDot through its DotChart component.
    /// </summary>
    public void HideAllScore()
    {
        DotChart dotchart;
        foreach (UISprite uisprite in dotcharts)
        {
            dotchart = uisprite.GetComponent<DotChart>();
            dotchart.HideScoreAndUpdateNormal();
        }
    }
}
