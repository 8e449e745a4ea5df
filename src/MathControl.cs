/*
 * Builds one random arithmetic question and passes it to the MathControlGUI on the same
 * GameObject. RandomGame draws an operator, lets the matching helper compute the operands and the
 * result for the level, and sends them with the match type to ShowMathType2GUI.
 */
using UnityEngine;

public class MathControl : MonoBehaviour
{
	private MathControlGUI mathControlGUI;
	public const int MATH_TYPE_1 = 1;
	public const int MATH_TYPE_2 = 2;
	public const int MATH_TYPE_3 = 3;

	public const int OPERATOR_PLUS = 0;
	public const int OPERATOR_SUBTRACT = 1;
	public const int OPERATOR_MULTY = 2;
	public const int OPERATOR_DIVIDE = 3;

	void Awake () 
	{
		mathControlGUI = this.gameObject.GetComponent<MathControlGUI>();
	}

	public void RandomGame(int matchType, int level = 1)
	{
		int ope = RandomOperator();
		int num1 = RandomNum1(ope, level);
		int num2 = 0;
		int result = 0;

		switch(ope)
		{
			case OPERATOR_PLUS:
				num1 = MathPlus.RandomPlusSpecialNum1(level);
				result = MathPlus.getRandomResult(num1, level);
				num2 = MathPlus.getNum2(num1, result);
				break;
			case OPERATOR_SUBTRACT:
				num1 = MathSubtract.RandomSpecialNum1(level);
				num2 = MathSubtract.RandomNum2(num1, level);
				result = MathSubtract.getResult(num1, num2);
				break;
			case OPERATOR_MULTY:
				num1 = MathInit.instance.RandomNum1Multy(level);
				Num2AndResult tsNumMulty = MathInit.instance.getRandomNum2AndResultMultyBy(num1, level);
				num2 = tsNumMulty.num2;
				result = tsNumMulty.result;
				break;
			case OPERATOR_DIVIDE:
				num1 = MathInit.instance.RandomNum1Devide(level);
				tsNumMulty = MathInit.instance.getRandomNum2AndResultDevideBy(num1, 0);
				num2 = tsNumMulty.num2;
				result = tsNumMulty.result;
				break;
		}
		mathControlGUI.ShowMathType2GUI(num1, ope, num2, result, matchType, level);
	}

	private int RandomNum1(int ope, int level = 0)
	{
		int num1 = 1;
		// Example: level 4 gives (4 % 3 + 1) * 10 = 20, so Random.Range returns 1 to 19. Levels 2,
		// 5 and 8 give the widest range, 1 to 29.
		int range = (level % 3 + 1) * 10;
		return UnityEngine.Random.Range(num1, range);
	}

	private int RandomOperator()
	{
		// The upper bound 4 is exclusive, so all four operator constants, 0 to 3, can be drawn.
		int ope = UnityEngine.Random.Range(0, 4);
		return ope;
	}

	private int RandomResult()
	{
		int result = UnityEngine.Random.Range(Config.minNumber, Config.maxNumber);
		return result;
	}

	public void DestroyUI()
	{
		mathControlGUI.DestroyGUI();
	}
}
