/*
 * Holds shared constants and mutable static settings: scene names, map mode names, the 1080x1920
 * design size, integer codes for question kinds, score tier values, an audio resource path, and
 * number-range and timing settings. The non-const statics can be changed at runtime, and every
 * class that reads them sees the change.
 */
using UnityEngine;
using System.Collections.Generic;
public class Config : MonoBehaviour {	
	public const string SCENSE_PLAY = "Main";
	public const string SCENSE_MENU_CONFIG = "MenuConfig";
	public const string SCENSE_MENU_GAME = "MenuGame";
	public const string SCENSE_TRAINING_MAP = "Training";
	public const string SCENSE_LOADING = "Loading";
	
	//Map Mode
	public const string MAP_TESTING_MODE_NAME = "TestingMap"; 	
		
	//memory
	public const string MAP_MEMORY_MODE_NAME = "Memory"; 
	
    //Puzzle
    public const string MAP_PUZZLE_MODE_NAME = "Puzzle"; 
	
    //Roshambo 
	public const string MAP_ROSHAMBO_MODE_NAME = "Roshambo";  
		
	//Similarity
	public const string MAP_SIMILARITY_MODE_NAME = "Similarity"; 
	
	//Difference
	public const string MAP_DIFFERENCE_MODE_NAME = "Difference";
	
	//Count
	public const string MAP_COUNT_MODE_NAME = "Count";
	
	// Calculation 
	public const string MAP_CALCULATION_MODE_NAME = "Calculation"; 
	
	//Operation 
	public const string MAP_OPERATION_MODE_NAME = "Operation"; 
	
    //Comparision  
	public const string MAP_COMPARISION_MODE_NAME = "Comparision"; 
	
	// Tutorial 
	public const string MAP_TUTORIAL_MODE_NAME = "Tutorial_Map"; 
	
	//Size
	public const float MAP_WIDTH= 1080.0f;
	/// <summary>
	/// PostionGenerator halves MAP_WIDTH and MAP_HEIGHT to get the 540 and 960 half-extents it
	/// measures its placement band from.
	/// </summary>
	public const float MAP_HEIGHT = 1920.0f;
	
	//Question type	
	public const int ImageType = 1;
	/// <summary>
	/// Each question type code is a distinct integer from 1 to 15, so a new code needs a number not
	/// already used.
	/// </summary>
	public const int ColorType = 2;
	public const int ImageContinueType = 3;
	public const int ColorContinueType = 4;
	public const int ImageDisappearType = 5;
	public const int ColorDisappearType = 6;
	public const int NumberDisappearType = 7;
	public const int XiXamType = 8;
	public const int CountType = 9;
	public const int OperatorType = 10;
	public const int NumberType = 11;
	public const int ImageColorDisappearType = 12;
	public const int CompareType = 13;
	public const int PuzzleType = 14;
	public const int ImageColorContinueType = 15;
	/// <summary>
	/// The tier values order ScoreAmazing (4) above ScoreExcellence (3) above ScoreGood (2).
	/// </summary>
	public const int ScoreAmazing = 4;
	public const int ScoreExcellence = 3;
	public const int ScoreGood = 2;
	public static string AudioClipPath = "AudioClip";
	
	/// <summary>
	/// SpeciaType refers to the mode constants, so renaming a mode constant's value also changes
	/// what this list holds.
	/// </summary>
	public static List<string> SpeciaType = new List<string>(){MAP_COUNT_MODE_NAME,MAP_MEMORY_MODE_NAME,MAP_PUZZLE_MODE_NAME,
		MAP_COMPARISION_MODE_NAME
	};
	/// <summary>
	/// minNumber and maxNumber start as a 0 to 29 pair and can be reassigned at runtime.
	/// </summary>
	public static int minNumber = 0;
	public static int maxNumber = 29;
	/// <summary>
	/// numImageType starts as the NumberType code, 11.
	/// </summary>
	public static int numImageType = NumberType;
	public static int numImageColor = 9;
	/// <summary>
	/// RightWrongType starts empty, and one list is shared by every caller.
	/// </summary>
	public static List<int> RightWrongType = new List<int>();
	
	//Timer wating answer
	public static int maxTime = 3000;
	/// <summary>
	/// minTime (1500) is the lower of the two waiting-time bounds, with maxTime at 3000.
	/// </summary>
	public static int minTime = 1500;
	
	public static int timeBonus = 1000;
	public static int timeDecreasePerQuestion = 50;
	
	/// <summary>
	/// bundleVersion has no initializer, so it is null until something assigns it.
	/// </summary>
	public static string bundleVersion;
	
	/// <summary>
	/// IsBeginer and IsShowMenuPlay both start true.
	/// </summary>
	public static bool IsBeginer = true;
    public static bool IsShowMenuPlay = true;
}
