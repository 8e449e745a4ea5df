/*
 * Static helpers that draw operands and results for addition and subtraction questions, bounded
 * per level by ((level % 3) + 1) * 10 or by Config's number range.
 */
using UnityEngine;

[System.Serializable]
public class Num2AndResult {
	public int num2;
	public int result;
}

public class MathPlus {
	// random result
	public static int getRandomResult(int num1, int level = 0) {
		int minResult = num1;
		int maxResult = ((level % 3) + 1) * 10;
		// The integer Random.Range excludes its maximum, so level 1 gives results from num1 to 19.
		return Random.Range(minResult, maxResult);
	}

	// special num1
	public static int RandomPlusSpecialNum1(int level) {
		int minValue = 1;
		int maxValue = ((level % 3) + 1) * 10;
		int value = 2;
		while(value == 2) {
			value = Random.Range(minValue, maxValue);
		}
		return value;
	}
	
	public static int getNum2(int num1, int result) {
		return result - num1;
	}

	/// <summary>
	/// Draws until it gets a number other than num1.
	/// </summary>
	public static int GetOtherResult (int num1) {
		int value = num1;
		while (value == num1) {
			value = Random.Range(Config.minNumber, Config.maxNumber);
		}
		return value;
	}
}

public class MathSubtract {
	// special num1	
	public static int RandomSpecialNum1(int level) {
		int minValue = 1;
		int maxValue = ((level % 3) + 1) * 10;
		int value = 4;
		while(value == 4) {
			value = Random.Range(minValue, maxValue);
		}
		return value;
	}
	
	public static int RandomNum2(int num1, int level = 0) {
		int minValue = Config.minNumber;
		int maxValue = (num1 + 1);
		
		// num2 is drawn from Config.minNumber up to num1 inclusive, so when the minimum is at most
		// num1, getResult is not negative.
		return Random.Range(minValue, maxValue);
	}

	public static int getResult(int num1, int num2) {
		return num1 - num2;
	}
}
