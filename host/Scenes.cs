// Builds each scene as its scene file would: the objects that the scripts expect, with their public fields set.
// Art is a blank placeholder: a sprite is only a name on its UISprite, a texture a blank Texture2D.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each builder runs when Engine loads its scene and creates every object afresh. Objects that
/// scripts reach through a static instance (PopupManager.Api, ImageGUI.instance and the like) are
/// built only when no live instance exists. Most builders hang everything under a "UI Root" and
/// keep pattern objects under a Templates object that is switched off last.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the scenes; the build index is this order, and MenuGame is the first.</summary>
    public static void Register()
    {
        Engine.RegisterScene(Config.SCENSE_MENU_GAME, BuildMenu);
        Engine.RegisterScene(Config.SCENSE_TRAINING_MAP, BuildTraining);
        // The loading scene is only the LoadingView, the same view the menu builds and hides,
        // under a fresh UI Root.
        Engine.RegisterScene(Config.SCENSE_LOADING, () => BuildLoadingView(Obj("UI Root")));
        Engine.RegisterScene(Config.SCENSE_PLAY, BuildMain);
        Engine.RegisterScene(Config.SCENSE_MENU_CONFIG, BuildMenuConfig);
        Engine.RegisterScene("TestPuzzle", BuildTestPuzzle);
    }

    /// <summary>
    /// Nine colours. ImageGUI gets them as they are and AnimationConfig gets half-whitened copies,
    /// so index i means the same hue in both lists.
    /// </summary>
    static readonly Color[] colors =
    {
        new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0, 0.8f, 0), new Color(0, 1, 1),
        new Color(0, 0, 1), new Color(0.5f, 0, 1), new Color(1, 0.4f, 0.7f), new Color(0.5f, 0.3f, 0.1f)
    };

    /// <summary>
    /// Parenting comes before setting the position, so x and y are local to the parent; scale is
    /// forced to one.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Sprites default to 100 by 100 units.
    /// </summary>
    static UISprite Sprite(string name, GameObject parent, string sprite, float x = 0, float y = 0, int w = 100, int h = 100)
    {
        UISprite s = Obj(name, parent, x, y).AddComponent<UISprite>();
        s.spriteName = sprite;
        s.width = w;
        s.height = h;
        return s;
    }

    static UILabel Label(string name, GameObject parent, string text = "", float x = 0, float y = 0)
    {
        UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>A button: a sprite with a collider and a UIButton.</summary>
    static UIButton Button(string name, GameObject parent, float x = 0, float y = 0, int w = 200, int h = 100)
    {
        // The button's sprite name is its object name. The collider matches the sprite's width and
        // height with zero depth, so the clickable area equals the drawn area.
        UISprite s = Sprite(name, parent, name, x, y, w, h);
        s.gameObject.AddComponent<BoxCollider>().size = new Vector3(w, h, 0);
        return s.gameObject.AddComponent<UIButton>();
    }

    /// <summary>
    /// Returns the same object, so it can wrap a build call inline, as LoadingView does below.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static void BuildMenu()
    {
        GameObject root = Obj("UI Root");
        // Holds the objects given to scripts as patterns (Dot, MapButton). Once switched off at
        // the end, none of them shows in the "show" listing or can be found by name.
        GameObject templates = Obj("Templates", root);
        GameObject menuObject = Obj("Menu", root);
        MenuView menu = menuObject.AddComponent<MenuView>();
        menu.hideSpecialVersion = true;
        menu.btnPlay = Button("btnPlay", menuObject, 0, 300);
        // The toggle on the play button drives the PlayPanel, see the onChange hook below.
        UIToggle playToggle = menu.btnPlay.gameObject.AddComponent<UIToggle>();
        menu.btnTestting = Button("btnTestting", menuObject, 0, 100);
        menu.btnShare = Button("btnShare", menuObject, -300, -300);
        menu.btnTop = Button("btnTop", menuObject, -100, -300);
        menu.btnSetting = Button("btnSetting", menuObject, 100, -300);
        menu.btnRateGame = Button("btnRateGame", menuObject, 300, -300);
        menu.textVersion = Label("textVersion", menuObject, "", 0, -900);
        // The same hidden LoadingView is also handed to TrainingView.gLoadingView, so both scripts
        // work on one object.
        menu.LoadingView = Inactive(BuildLoadingView(root));

        GameObject panel = Obj("PlayPanel", root);
        TrainingView training = panel.AddComponent<TrainingView>();
        training.uiSV = Obj("ScrollView", panel).AddComponent<UIScrollView>();
        // Grid is the UICenterOnChild parent that the "drag" command looks for, so dragging a map
        // button inside Grid centres on it.
        training.parent = Obj("Grid", training.uiSV.gameObject);
        training.GridContainer = training.parent.AddComponent<UICenterOnChild>();
        training.Slider = Obj("Slider", panel, 0, -800);
        training.refabDot = Sprite("Dot", templates, "bullet", 0, 0, 30, 30).gameObject;
        training.btnBackToMenu = Button("btnBackToMenu", panel, -450, 850);
        // The map button is itself the button: bg is its own sprite, and image and label are child
        // sprites below it.
        UIButton mapButton = Button("MapButton", templates, 0, 0, 300, 400);
        ButtonTrainingView buttonView = mapButton.gameObject.AddComponent<ButtonTrainingView>();
        buttonView.btnPlay = mapButton;
        buttonView.bg = mapButton.GetComponent<UISprite>();
        buttonView.image = Sprite("image", mapButton.gameObject, "", 0, 50);
        buttonView.label = Sprite("label", mapButton.gameObject, "", 0, -120);
        training.refabMap = mapButton.gameObject;
        training.gLoadingView = menu.LoadingView;
        training.gTrainingView = panel;
        // The panel starts hidden. The onChange hook sets it active whenever the firing toggle,
        // UIToggle.current, changes, so it follows the toggle's value.
        Inactive(panel);
        EventDelegate.Add(playToggle.onChange, () => panel.SetActive(UIToggle.current.value));

        // Built at the top level, outside UI Root.
        Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>();
        // A live PopupManager.Api is reused; otherwise a new manager with all popups is built. A
        // destroyed Unity object tests as false, so a dead one is replaced too.
        menu.popupManager = PopupManager.Api ? PopupManager.Api : BuildPopups();
        // Switched off only after every pattern object has been built under it.
        Inactive(templates);
    }

    static GameObject BuildLoadingView(GameObject parent)
    {
        GameObject go = Obj("LoadingView", parent);
        // The progress bar starts empty, 600 units below the view's centre.
        UIProgressBar bar = Obj("ProgressBar", go, 0, -600).AddComponent<UIProgressBar>();
        bar.value = 0;
        go.AddComponent<LoadingView>().ProgressBar = bar;
        LoadingBrainGui brain = go.AddComponent<LoadingBrainGui>();
        // The three brain sprites share one spot and one size, 600 by 600, stacked on each other.
        brain.full = Sprite("full", go, "brain_full", 0, 0, 600, 600).gameObject;
        brain.right = Sprite("right", go, "brain_right", 0, 0, 600, 600).gameObject;
        brain.left = Sprite("left", go, "brain_left", 0, 0, 600, 600).gameObject;
        return go;
    }

    /// <summary>The popup's fly-in from above and fly-out back up.</summary>
    static GameObject Popup(string name, GameObject manager)
    {
        GameObject popup = Obj(name, manager);
        PopupTweenIn tweenIn = popup.AddComponent<PopupTweenIn>();
        tweenIn.StartPosition = new Vector3(0, 2000, 0);
        tweenIn.DesPostion = Vector3.zero;
        PopupTweenOut tweenOut = popup.AddComponent<PopupTweenOut>();
        tweenOut.StartPosition = Vector3.zero;
        tweenOut.DesPostion = new Vector3(0, 2000, 0);
        return popup;
    }

    /// <summary>
    /// Builds a top-level PopupManager with each popup as a child, every popup left inactive.
    /// Inside this class, Popup names the method, so global::Popup is needed to reach the popup
    /// type and its name constants.
    /// </summary>
    static PopupManager BuildPopups()
    {
        GameObject go = Obj("PopupManager");
        PopupManager manager = go.AddComponent<PopupManager>();

        GameObject setting = Popup(global::Popup.POPUP_SETTTING, go);
        SettingPopup settingPopup = setting.AddComponent<SettingPopup>();
        settingPopup.btnMusic = Button("btnMusic", setting, -150, 100);
        // Music and sound each get a UIToggle on their button.
        settingPopup.btnMusic.gameObject.AddComponent<UIToggle>();
        settingPopup.btnSound = Button("btnSound", setting, 150, 100);
        settingPopup.btnSound.gameObject.AddComponent<UIToggle>();
        settingPopup.CloseButton = Button("CloseButton", setting, 300, 400);
        settingPopup.BackButton = Button("BackButton", setting, 0, -300);
        Inactive(setting);

        GameObject chart = Popup(global::Popup.POPUP_CHART, go);
        GameObject templates = Obj("Templates", chart);
        ChartPopup chartPopup = chart.AddComponent<ChartPopup>();
        chartPopup.btnBack = Button("btnBack", chart, -300, -800);
        chartPopup.btnReplay = Button("btnReplay", chart, 0, -800);
        chartPopup.btnFaceBook = Button("btnFaceBook", chart, 300, -800);
        // The Facebook and leaderboard buttons each carry a UIPlayAnimation.
        chartPopup.btnFaceBook.gameObject.AddComponent<UIPlayAnimation>();
        chartPopup.btnLeaderBoard = Button("btnLeaderBoard", chart, 450, -800);
        chartPopup.btnLeaderBoard.gameObject.AddComponent<UIPlayAnimation>();
        chartPopup.lblAverageScore = Label("lblAverageScore", chart, "", -300, 500);
        chartPopup.lblCurrentScore = Label("lblCurrentScore", chart, "", 0, 500);
        chartPopup.lblBestScoreAll = Label("lblBestScoreAll", chart, "", 300, 500);
        chartPopup.containerChart = Obj("Chart", chart);
        UIButton dot = Button("dotChart", templates, 0, 0, 30, 30);
        // Overrides the sprite name that Button gave from the object name, so the dot uses the
        // DOT_PURPLE sprite.
        dot.GetComponent<UISprite>().spriteName = DotChart.DOT_PURPLE;
        DotChart dotChart = dot.gameObject.AddComponent<DotChart>();
        dotChart.btn = dot;
        dotChart.textScore = Label("textScore", dot.gameObject, "", 0, 40);
        chartPopup.dotChart = dot.gameObject;
        // Two line patterns: lineRefap 4 units high, lineChart 2 units high, both 100 wide.
        chartPopup.lineRefap = Sprite("lineRefap", templates, "line_chart", 0, 0, 100, 4).gameObject;
        chartPopup.lineChart = Sprite("lineChart", templates, "line_grid", 0, 0, 100, 2).gameObject;
        chartPopup.text = Label("text", templates);
        chartPopup.popupManager = manager;
        // The chart's templates are switched off before the chart itself.
        Inactive(templates);
        Inactive(chart);

        GameObject soon = Popup(global::Popup.POPUP_COMING_SOON, go);
        soon.AddComponent<ComingSoonPopup>().CloseButton = Button("CloseButton", soon, 300, 400);
        Inactive(soon);
        return manager;
    }

    /// <summary>
    /// Builds the same layout as the menu's PlayPanel, but with TrainingMapView and ButtonMapView.
    /// Here the MapButton is a plain object whose btnPlay is a child button, not the button itself.
    /// </summary>
    static void BuildTraining()
    {
        GameObject root = Obj("UI Root");
        GameObject templates = Obj("Templates", root);
        TrainingMapView view = Obj("TrainingMap", root).AddComponent<TrainingMapView>();
        view.uiSV = Obj("ScrollView", view.gameObject).AddComponent<UIScrollView>();
        view.parent = Obj("Grid", view.uiSV.gameObject);
        view.GridContainer = view.parent.AddComponent<UICenterOnChild>();
        view.Slider = Obj("Slider", view.gameObject, 0, -800);
        view.refabDot = Sprite("Dot", templates, "bullet", 0, 0, 30, 30).gameObject;
        view.btnBackToMenu = Button("btnBackToMenu", view.gameObject, -450, 850);
        GameObject map = Obj("MapButton", templates);
        ButtonMapView buttonView = map.AddComponent<ButtonMapView>();
        buttonView.colorActive = new Color(0.36f, 0.29f, 0.01f);
        buttonView.btnPlay = Button("btnPlay", map, 0, 0, 300, 400);
        buttonView.bg = buttonView.btnPlay.GetComponent<UISprite>();
        buttonView.textRound = Label("textRound", map, "", 0, -120);
        buttonView.uiLock = Sprite("uiLock", map, "", 0, 50);
        buttonView.lstStar = new List<UISprite>();
        // Three stars named star1 to star3 at x = -80, 0 and 80, y = -180, all starting with the
        // inactive star sprite.
        for (int i = 0; i < 3; i++) buttonView.lstStar.Add(Sprite("star" + (i + 1), map, Texturekeys.STAR_DEACTIVE, -80 + 80 * i, -180, 60, 60));
        view.refabMap = map;
        Obj("BackInTrainingMenu", root).AddComponent<BackInTrainingMenu>();
        Inactive(templates);
    }

    static UIButton AnswerButton(string name, GameObject parent, float x)
    {
        UIButton button = Button(name, parent, x, -500, 400, 400);
        // Each answer button carries a hidden RightWrongUI icon 150 units above its centre.
        Inactive(Sprite("RightWrongUI", button.gameObject, Texturekeys.ICON_RIGHT, 0, 150, 80, 80).gameObject);
        return button;
    }

    static void BuildMain()
    {
        GameObject root = Obj("UI Root");
        GameObject templates = Obj("Templates", root);

        ResultControl result = Obj("ResultControl", root).AddComponent<ResultControl>();
        GameObject resultObject = result.gameObject;
        // The two answer buttons sit 270 units either side of the centre, with same-sized image
        // sprites on the same spots.
        result.leftBtn = AnswerButton("LeftButton", resultObject, -270);
        result.rightBtn = AnswerButton("RightButton", resultObject, 270);
        result.leftBtnImage = Sprite("LeftButtonImage", resultObject, "btn_answer", -270, -500, 400, 400);
        result.rightBtnImage = Sprite("RightButtonImage", resultObject, "btn_answer", 270, -500, 400, 400);
        result.txtScore = Label("txtScore", resultObject, "0", 0, 850);
        // The time bar is a slider with one Foreground sprite 900 units wide.
        result.timeBarSlider = Obj("TimeBar", resultObject, 0, 700).AddComponent<UISlider>();
        Sprite("Foreground", result.timeBarSlider.gameObject, "timebar", 0, 0, 900, 30);
        result.effectScore = Label("effectScore", templates).gameObject;
        result.effectScore.AddComponent<EffectScore>();
        result.effectBonus = Sprite("effectBonus", templates, "").gameObject;
        result.effectBonus.AddComponent<EffectBonus>();
        // Three timer colours in this order: green, amber, red.
        result.timerBarColor = new List<Color> { new Color(0, 0.8f, 0), new Color(1, 0.8f, 0), new Color(1, 0, 0) };
        result.lstSoundCombos = new List<int> { 5, 15, 30, 60 };
        result.selectedColor = new Color(1, 1, 0.6f);
        result.rightColor = new Color(0.4f, 1, 0.4f);
        result.wrongColor = new Color(1, 0.4f, 0.4f);

        GameController game = Obj("GameController", root).AddComponent<GameController>();
        // ResultControl and GameController point at each other, and both links are set here.
        result.gameController = game;
        game.resultControl = result;
        GameObject question = Obj("Question", root);
        GameObject image = Obj("ImageControl", root);
        game.imageControl = image.AddComponent<ImageControl>();
        // Each question GUI except MathControlGUI gets the shared Question object, as UIR or, for
        // the puzzle, as UIRoot.
        image.AddComponent<ImageControlGUI>().UIR = question;
        GameObject count = Obj("CountControl", root);
        game.countControl = count.AddComponent<CountControl>();
        count.AddComponent<CountControlGUI>().UIR = question;
        GameObject disappear = Obj("DisappearControl", root);
        game.disappearControl = disappear.AddComponent<DisappearControl>();
        disappear.AddComponent<DisappearControlGUI>().UIR = question;
        GameObject xiXam = Obj("XiXamControl", root);
        game.xiXamControl = xiXam.AddComponent<XiXamControl>();
        xiXam.AddComponent<XiXamControlGUI>().UIR = question;
        GameObject math = Obj("MathControl", root);
        game.mathControl = math.AddComponent<MathControl>();
        math.AddComponent<MathControlGUI>();
        GameObject puzzle = Obj("PuzzleControl", root);
        game.puzzleControl = puzzle.AddComponent<PuzzleControl>();
        puzzle.AddComponent<PuzzleControlGUI>().UIRoot = question;

        TrainingScoreView score = Obj("TrainingScore", root, 0, 760).AddComponent<TrainingScoreView>();
        score.uiProcessBar = Sprite("ProgressBar", score.gameObject, "progress", 0, 0, 600, 30);
        score.star1 = Sprite("Star1", score.gameObject, Texturekeys.STAR_DEACTIVE, -120, 0, 60, 60);
        score.star2 = Sprite("Star2", score.gameObject, Texturekeys.STAR_DEACTIVE, 0, 0, 60, 60);
        score.star3 = Sprite("Star3", score.gameObject, Texturekeys.STAR_DEACTIVE, 120, 0, 60, 60);
        score.questAnswer = Label("questAnswer", score.gameObject, "", 350, 0);
        game.trainingScoreView = score;

        Obj("BackInResult", root).AddComponent<BackInResult>();
        // The fps label hangs under UI Root, not under the FramesPerSecond object.
        Obj("FramesPerSecond", root).AddComponent<FramesPerSecond>().text = Label("fps", root, "", -450, 900);
        UIButton restartButton = Button("btnRestart", root, 450, 850);
        Restart restart = restartButton.gameObject.AddComponent<Restart>();
        // A click on the restart button calls RestartGame through its UIEventListener.
        UIEventListener.Get(restartButton.gameObject).onClick += go => restart.RestartGame();
        Inactive(templates);

        // The GUI holders and AnimationConfig are built only when no live instance exists yet.
        if (!ImageGUI.instance) BuildImageGUI();
        if (!MathGUI.instance) BuildMathGUI();
        if (!XiXamGUI.instance) BuildXiXamGUI();
        if (!PuzzleGUI.instance) BuildPuzzleGUI();
        if (!AnimationConfig.instance) BuildAnimationConfig();
    }

    static void BuildImageGUI()
    {
        ImageGUI gui = Obj("ImageGUI").AddComponent<ImageGUI>();
        GameObject templates = Obj("Templates", gui.gameObject);
        gui.QuestionGO = Sprite("question", templates, "question_mark", 0, 0, 160, 160).gameObject;
        gui.ArrowGO = Sprite("arrow", templates, "arrow", 0, 0, 100, 100).gameObject;
        gui.imageTypes = new List<GameObject>();
        // One shape per image type, index i. Each has a 200-unit Image and a 220-unit Stroke, so
        // the stroke reaches 10 units past each edge.
        for (int i = 0; i < Config.numImageType; i++)
        {
            GameObject shape = Obj("shape_" + i, templates);
            Sprite("Image", shape, "shape_" + i, 0, 0, 200, 200);
            Sprite("Stroke", shape, "stroke_" + i, 0, 0, 220, 220);
            gui.imageTypes.Add(shape);
        }
        gui.imageColors = colors.ToList();
        Inactive(templates);
    }

    static void BuildMathGUI()
    {
        MathGUI gui = Obj("MathGUI").AddComponent<MathGUI>();
        GameObject templates = Obj("Templates", gui.gameObject);
        gui.listNumber = new List<GameObject>();
        for (int i = Config.minNumber; i <= Config.maxNumber; i++)
            gui.listNumber.Add(Sprite("number_" + i, templates, "number_" + i, 0, 0, i < 10 ? 120 : 200, 160).gameObject);
        // List order follows the arrays: operators + - * /, comparisons < = >.
        gui.listOperator = new[] { "+", "-", "*", "/" }.Select(o => Sprite("operator_" + o, templates, "operator_" + o, 0, 0, 120, 120).gameObject).ToList();
        gui.listCompare = new[] { "<", "=", ">" }.Select(c => Sprite("compare_" + c, templates, "compare_" + c, 0, 0, 120, 120).gameObject).ToList();
        gui.prefabQuest = Sprite("question", templates, "question_mark", 0, 0, 160, 160).gameObject;
        gui.prefabEqual = Sprite("equal", templates, "compare_=", 0, 0, 120, 120).gameObject;
        gui.prefabGreater = Sprite("greater", templates, "compare_>", 0, 0, 120, 120).gameObject;
        gui.prefabLess = Sprite("less", templates, "compare_<", 0, 0, 120, 120).gameObject;
        gui.background = Sprite("background", templates, "math_background", 0, 0, 1000, 300).gameObject;
        Inactive(templates);
    }

    static void BuildXiXamGUI()
    {
        XiXamGUI gui = Obj("XiXamGUI").AddComponent<XiXamGUI>();
        GameObject templates = Obj("Templates", gui.gameObject);
        gui.listXiXam = new[] { "hand_scissors", "hand_paper", "hand_rock" }.Select(h => Sprite(h, templates, h, 0, 0, 600, 600).gameObject).ToList();
        Inactive(templates);
    }

    static void BuildPuzzleGUI()
    {
        PuzzleGUI gui = Obj("PuzzleGUI").AddComponent<PuzzleGUI>();
        GameObject templates = Obj("Templates", gui.gameObject);
        // Three blank 512 by 512 textures named picture_0 to picture_2.
        gui.lstImage = Enumerable.Range(0, 3).Select(i => new Texture2D(512, 512) { name = "picture_" + i }).ToList();
        gui.piece = new Texture2D(64, 64) { name = "piece" };
        gui.gBlack = new Texture2D(64, 64) { name = "black" };
        gui.QuestionGO = Sprite("question", templates, "question_mark", 0, 0, 160, 160).gameObject;
        // The piece pattern has a MeshFilter and a MeshRenderer but no mesh yet, so "show" prints
        // no vertex count for it.
        gui.gPiece = Obj("piece", templates);
        gui.gPiece.AddComponent<MeshFilter>();
        gui.gPiece.AddComponent<MeshRenderer>();
        Inactive(templates);
    }

    static void BuildAnimationConfig()
    {
        AnimationConfig config = Obj("AnimationConfig").AddComponent<AnimationConfig>();
        config.BoderColorFadeOut = new Color(1, 1, 1, 0.3f);
        config.ColorQuestFadeOut = new Color(1, 1, 1, 0.2f);
        // Each colour is taken halfway to white: red (1, 0, 0) becomes (1, 0.5, 0.5).
        config.lstColor = colors.Select(c => Color.Lerp(c, Color.white, 0.5f)).ToList();
    }

    static void BuildMenuConfig()
    {
        GameObject root = Obj("UI Root");
        Obj("MainMenuConfig", root).AddComponent<MainMenuConfig>();
        Localization localization = Obj("Localization", root).AddComponent<Localization>();
        // Loads every asset under the Resources path "Localization" and keeps only the TextAssets.
        localization.languages = Resources.LoadAll("Localization").OfType<TextAsset>().ToArray();
        Button("LanguageList", root, 0, 300, 400, 100).gameObject.AddComponent<LanguageSelection>();
    }

    static void BuildTestPuzzle()
    {
        // Built at the top level with no UI Root; Container sits at the origin.
        TestPuzzle test = Obj("TestPuzzle").AddComponent<TestPuzzle>();
        test.Image = new Texture2D(512, 512) { name = "picture" };
        test.PieceSample = Obj("PieceSample");
        test.PieceSample.AddComponent<MeshFilter>();
        test.PieceSample.AddComponent<MeshRenderer>();
        test.Container = Obj("Container");
    }
}
