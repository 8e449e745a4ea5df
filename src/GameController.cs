/*
 * Runs one play of a map. Start resets Model.playerInfo, parses each of the map's block assets
 * into a Block, sums their quantities into the question count, then asks for the first question.
 * Each CreateNextQuestion removes the previous question's UI, picks a random mechanic from the
 * block covering the current index, sets TimeAnswer and hands off to the control for that
 * mechanic's ID. Once the index passes the total, or the game is ended from outside,
 * HandleLoseGame saves the scores once, records the testing best or training stars, and opens the
 * chart popup.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays one map in the Main scene: builds each question from the map's blocks in order, and ends
/// the game once, on a wrong answer, a timeout, or when every question is answered.
/// </summary>
public class GameController : MonoBehaviour {

	public ResultControl resultControl;
	public ImageControl imageControl;
	public CountControl countControl;
	public DisappearControl disappearControl;
	public XiXamControl xiXamControl;
	public MathControl mathControl;
	public PuzzleControl puzzleControl;
	public TrainingScoreView trainingScoreView;

	private Map map;
	private List<Block> blocks = new List<Block>();
	/// <summary>
	/// Sum of the Quantity of every block.
	/// </summary>
	private int totalQuestion = 0;
	/// <summary>
	/// Number of questions created so far, which is also the index of the next one.
	/// </summary>
	private int questionIndex = 0;
	/// <summary>
	/// Null until the first question, which is how CreateNextQuestion knows there is nothing to
	/// destroy.
	/// </summary>
	private Mechanic mechanic;
	private bool isGameOver = false;

	/// <summary>
	/// The time for the current answer, in ms.
	/// </summary>
	public int TimeAnswer { get; private set; }

	void Start () {
		Model.playerInfo = new PlayerInfo();
		map = MapControl.get(Model.MapName);
		foreach (TextAsset blockData in map.Blocks) {
			Block block = new Block(blockData.text.hashtableFromJson());
			blocks.Add(block);
			totalQuestion += block.Quantity;
		}
		if (Model.MapName == Config.MAP_TESTING_MODE_NAME) {
			ScoreControl.reloadCacheTestingScore();
		}
		trainingScoreView.ResetView();
		// The score view is reset for every map but shown only on training maps.
		if (IsTrainingMap()) {
			trainingScoreView.Show();
		}
		CreateNextQuestion();
	}

	bool IsTrainingMap() {
		return Model.MapName != Config.MAP_TESTING_MODE_NAME && Model.MapName != Config.MAP_TUTORIAL_MODE_NAME;
	}

	/// <summary>
	/// Every question before this one was answered right, or the game would have ended.
	/// </summary>
	public void CreateNextQuestion() {
		// The view updates before the end check, so after the last answer it shows the full count,
		// for example 10 of 10.
		if (IsTrainingMap()) {
			trainingScoreView.UpdateScore(map);
			trainingScoreView.UpdateQuestAnswer(questionIndex, totalQuestion);
		}
		// Running out of questions also ends through HandleLoseGame, which saves the score and
		// shows the chart.
		if (questionIndex >= totalQuestion) {
			HandleLoseGame();
			return;
		}
		if (mechanic != null) {
			DestroyQuestion(mechanic.ID);
			resultControl.ResetUI();
		}

		List<Mechanic> mechanics = GetBlockOf(questionIndex).Mechanics;
		// Random.Range with ints excludes the upper bound, so the index runs from 0 to Count - 1.
		mechanic = mechanics[Random.Range(0, mechanics.Count)];
		MechanicConfig config = getCurrenMechanicConfig();
		// With Time 5000, a decrease of 200 and index 3, the result is 5000 - 600 = 4400, never
		// below MinTime.
		TimeAnswer = Mathf.Max(config.MinTime, config.Time - Config.timeDecreasePerQuestion * questionIndex);
		// The index rises only after the time is set, so the first question uses index 0 and the
		// full time.
		questionIndex++;

		int level = mechanic.Level;
		// LostTime is in ms, and the disappear games get seconds: 1500 becomes 1.5.
		float lostTime = config.LostTime / 1000f;
		// An ID with no case creates no question, but the index has already moved on.
		switch (mechanic.ID) {
		case Config.ImageType:
			imageControl.RandomSameImage(level);
			break;
		case Config.ColorType:
			imageControl.RandomSameColor(level);
			break;
		case Config.ImageContinueType:
			imageControl.RandomContinueImage(level);
			break;
		case Config.ColorContinueType:
			imageControl.RandomContinueColor(level);
			break;
		case Config.ImageColorContinueType:
			imageControl.RandomContinueImageColor(level);
			break;
		case Config.ImageDisappearType:
			disappearControl.RandomImageDisappear(level, lostTime);
			break;
		case Config.ColorDisappearType:
			disappearControl.RandomColorDisappear(level, lostTime);
			break;
		case Config.NumberDisappearType:
			disappearControl.RandomNumberDisappear(level, lostTime);
			break;
		case Config.ImageColorDisappearType:
			disappearControl.RandomImageColorDisappear(level, lostTime);
			break;
		case Config.XiXamType:
			xiXamControl.RandomGame();
			break;
		case Config.CountType:
			countControl.RandomGame(level);
			break;
		case Config.OperatorType:
			mathControl.RandomGame(MathControl.MATH_TYPE_1, level);
			break;
		case Config.NumberType:
			mathControl.RandomGame(MathControl.MATH_TYPE_2, level);
			break;
		case Config.CompareType:
			mathControl.RandomGame(MathControl.MATH_TYPE_3, level);
			break;
		case Config.PuzzleType:
			puzzleControl.RandomPuzzle(level);
			break;
		}
	}

	/// <summary>
	/// Walks the blocks, subtracting each one's quantity. With quantities 3 and 5, index 4 is past
	/// the first block, leaves 1, and falls in the second. An index past every block gets the last
	/// block. An empty block list never reaches here, because a total of 0 ends the game first.
	/// </summary>
	Block GetBlockOf(int index) {
		foreach (Block block in blocks) {
			if (index < block.Quantity) {
				return block;
			}
			index -= block.Quantity;
		}
		return blocks[blocks.Count - 1];
	}

	/// <summary>
	/// Groups the IDs by the control that built them, matching the switch in CreateNextQuestion.
	/// </summary>
	void DestroyQuestion(int id) {
		switch (id) {
		case Config.ImageType:
		case Config.ColorType:
		case Config.ImageContinueType:
		case Config.ColorContinueType:
		case Config.ImageColorContinueType:
			imageControl.DestroyUI();
			break;
		case Config.ImageDisappearType:
		case Config.ColorDisappearType:
		case Config.NumberDisappearType:
		case Config.ImageColorDisappearType:
			disappearControl.DestroyUI();
			break;
		case Config.XiXamType:
			xiXamControl.DestroyUI();
			break;
		case Config.CountType:
			countControl.DestroyUI();
			break;
		case Config.OperatorType:
		case Config.NumberType:
		case Config.CompareType:
			mathControl.DestroyUI();
			break;
		case Config.PuzzleType:
			puzzleControl.DestroyUI();
			break;
		}
	}

	public MechanicConfig getCurrenMechanicConfig() {
		return MechanicConfigControl.get(mechanic.ID);
	}

	/// <summary>
	/// Saves the scores and shows the chart; only the first call counts.
	/// </summary>
	public void HandleLoseGame() {
		if (isGameOver) {
			return;
		}
		// Set before any saving, so a second call, from a timeout or a wrong answer, does nothing.
		isGameOver = true;
		int score = Model.playerInfo.GetScore();
		ScoreControl.save(new PlayerScore(Model.MapName, Model.chapterName, score));
		// The score is stored twice: as a player score and in the map's chart history.
		ScoreControl.SaveChartScore(score, Model.MapName);

		if (Model.MapName == Config.MAP_TESTING_MODE_NAME) {
			PlayerScoreTesting scoreToday = ScoreControl.CalcGetBestScoreToday();
			// Today's best is replaced only when beaten, and is also kept in PlayerPrefs under
			// "BestScoreToday".
			if (score > scoreToday.Score) {
				scoreToday.Score = score;
				scoreToday.MapName = Model.MapName;
				ScoreControl.saveScoreTestingBestToday(scoreToday);
				Model.BestScoreToday = score;
				PlayerPrefs.SetInt("BestScoreToday", score);
			}
			if (score > Model.BestScore) {
				Model.BestScore = score;
				StarMapInfo.Instance.SaveHightScoreTestingMode(score);
			}
		} else if (IsTrainingMap()) {
			// Training maps save the stars earned; the tutorial map saves neither stars nor a
			// best.
			StarMapInfo.Instance.SaveStarMap(Model.chapterName, Model.currentMap, Model.playerInfo.star);
		}

		if (Model.MapName == Config.MAP_TUTORIAL_MODE_NAME) {
			// Finishing the tutorial clears the beginner flag.
			Config.IsBeginer = false;
		}
		PopupManager.Api.ShowPopup(Popup.POPUP_CHART);
	}
}
