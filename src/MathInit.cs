using UnityEngine;

/// <summary>
/// Numbers for the multiply and divide questions. Like MathPlus and MathSubtract, the level sets
/// the range ((level % 3) + 1) * 10, and every number and result stays inside 0..Config.maxNumber,
/// since they index MathGUI.listNumber.
/// </summary>
public class MathInit {
	private static MathInit _instance;

	public static MathInit instance {
		get {
			if (_instance == null) {
				_instance = new MathInit();
			}
			return _instance;
		}
	}

	private int GetRange(int level) {
		return ((level % 3) + 1) * 10;
	}

	// num1 leaves room for a second factor of at least 2
	public int RandomNum1Multy(int level) {
		int maxValue = Mathf.Min(GetRange(level), Config.maxNumber / 2 + 1);
		return Random.Range(1, maxValue);
	}

	public Num2AndResult getRandomNum2AndResultMultyBy(int num1, int level) {
		Num2AndResult value = new Num2AndResult();
		int maxNum2 = Mathf.Min(GetRange(level) - 1, Config.maxNumber / num1);
		value.num2 = Random.Range(1, maxNum2 + 1);
		value.result = num1 * value.num2;
		return value;
	}

	public int RandomNum1Devide(int level) {
		int maxValue = Mathf.Min(GetRange(level), Config.maxNumber + 1);
		return Random.Range(1, maxValue);
	}

	// num2 is one of the divisors of num1 below the range, so the division is exact
	public Num2AndResult getRandomNum2AndResultDevideBy(int num1, int level) {
		System.Collections.Generic.List<int> divisors = new System.Collections.Generic.List<int>();
		for (int i = 1; i <= num1 && i < GetRange(level); i++) {
			if (num1 % i == 0) {
				divisors.Add(i);
			}
		}
		Num2AndResult value = new Num2AndResult();
		value.num2 = divisors[Random.Range(0, divisors.Count)];
		value.result = num1 / value.num2;
		return value;
	}
}
