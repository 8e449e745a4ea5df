/*
 * Static fields hold game-wide state shared across the program: the current map and chapter, the
 * mode flags, scores and player info.
 */
using UnityEngine;

public class Model {

	public static string MapName = "TestingMap";
	public static string chapterName = string.Empty;
	public static bool IsLoader = false;
	public static bool isTestingMode=false;
	public static bool isTrainingMode=false;
	public static bool isBoxingMode = false;
	public static bool isFirstTraining = false;
	public static int BestScore;
	public static int currentChapter;
	public static int currentMap;
	public static PlayerInfo playerInfo;
	public static int HightScoreTestingMode;
	public static int BestScoreToday;
	public static bool hideSpecialVersion = true;


	
	/// <summary>
	/// Clears only the testing, training and boxing flags. Names, scores, isFirstTraining and
	/// IsLoader keep their values.
	/// </summary>
	public static void Reset()
	{
		isTestingMode = false;
		isTrainingMode = false;
		isBoxingMode = false;
	}
}
