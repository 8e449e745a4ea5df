/*
 * Builds and animates one math question on screen: an equation or a comparison becomes number,
 * operator and sign prefabs laid out on a fixed 3-by-3 grid. One piece is hidden behind a blinking
 * question mark, and the correct piece plus one wrong distractor are handed to ResultControl as
 * choices. ShowMathType2GUI is the entry point; it picks the hidden piece and the layout from
 * matchType and level, and the Handle methods then choose prefabs from MathGUI.instance, build the
 * question and create the answer pair. When ResultControl calls back, a timed chain of tweens
 * reveals the answer and finally calls handleChooseAnswer. goContainer, qGO and answerGO hold the
 * current question and are destroyed before the next one is built.
 */
using UnityEngine;
using System.Collections.Generic;

public class MathControlGUI : MonoBehaviour {

	/// <summary>
	/// Parent of every instantiated piece of the current question, so destroying it clears the
	/// whole question at once.
	/// </summary>
	private GameObject goContainer;
	private ResultControl resultControl;
	/// <summary>
	/// The question mark placed over the hidden piece; its blink loop stops once it is destroyed.
	/// </summary>
	private GameObject qGO;
	/// <summary>
	/// Instance of the hidden piece, kept turned 90 degrees on Y until the reveal tweens it back.
	/// </summary>
	private GameObject answerGO;
	/// <summary>
	/// Nine grid slots in row order: indices 0-2 are the top row (y 450), 3-5 the middle (y 170)
	/// and 6-8 the bottom (y -110), each row left to right.
	/// </summary>
	private List<Vector3> lstPos = new List<Vector3>();
	/// <summary>
	/// Gap in local units between neighbouring pieces on a row, added by getPosLineTop and
	/// getPosLineBot.
	/// </summary>
	private int distance = 50;
	
	void Awake() {
		// A scene object named ResultControl must exist at Awake, and the grid is built here so
		// lstPos is ready before any question is shown.
		this.resultControl = GameObject.Find("ResultControl").GetComponent<ResultControl>();
		this.createPosition();
	}

	/// <summary>
	/// A matchType below 3 builds an equation row with one hidden piece; any other value builds a
	/// comparison with the sign between the two sides hidden. matchType 1 reverses the layout from
	/// level 3 on, while the other row types reverse it for levels 3-5 and 9-11, so level 10 is
	/// reversed and level 7 is not.
	/// </summary>
	public void ShowMathType2GUI(int num1, int ope, int num2, int result, int matchType, int level = 0) {
		if (matchType < 3) {
			// row
			int position = this.RandomHidePosition (matchType,level);
			bool useReverse = false;
			if (matchType == 1) {
				if (level > 2) {
					useReverse = true;
				}
			} else {
				if ((level > 2 && level < 6) || (level > 8 && level < 12)) {
					useReverse = true;
				}
			}
			this.HandleHidePostion(position,num1,ope,num2,result,useReverse);
		} else {
			// compare
			int maxNumber = ((level % 3) + 1) * 10;
			int otherResult = Random.Range(0,maxNumber);
			int compare = 0;
			int mode = 0;
			// compare indexes listCompare, and in every mode 0 means the side laid out first is
			// smaller, 1 equal and 2 larger. Levels 0-2 set num1 alone against otherResult, levels
			// 3-5 put the equation first, and from level 6 otherResult comes first, which is why
			// the tests flip between branches.
			if (level < 3) {
				mode = 0;
				if (num1 < otherResult) {
					compare = 0;
				} else if (num1 == otherResult) {
					compare = 1;
				} else {
					compare = 2;
				}
			} else if (level < 6) {
				mode = 1;
				if (otherResult > result) {
					compare = 0;
				} else if (otherResult == result) {
					compare = 1;
				} else {
					compare = 2;
				}
			} else {
				mode = 2;
				if (otherResult < result) {
					compare = 0;
				} else if (otherResult == result) {
					compare = 1;
				} else {
					compare = 2;
				}
			}
			// otherResult goes into the result parameter, so the number shown on the far side is
			// the drawn value, not the equation's result.
			this.HandleHidePostionOfCompare(compare, num1, ope, num2, otherResult, mode);
		}
	}

	/// <summary>
	/// Returns the hidden piece: 0 num1, 1 operator, 2 num2, 3 result. Other types hide the result
	/// for levels 0-5; otherwise a draw of 0-999 above 500 hides num2, which is 499 chances in 1000
	/// against 501 for num1.
	/// </summary>
	int RandomHidePosition(int matchType, int level=0) {
		int position = 1;
		if (matchType == 1) {
			position = 1; // they user need question is number 1
		} else {
			if (level >= 0 && level < 6) {
				position = 3;
			} else {
				int randomValue = Random.Range(0,1000);
				position =  randomValue > 500 ? 2 : 0;
			}
		}
		return position;
	}
	
	/// <summary>
	/// Every case takes the same four prefabs; they differ only in which one becomes the correct
	/// answer and how its distractor is drawn: a nearby number for a number piece, another operator
	/// for position 1.
	/// </summary>
	void HandleHidePostion(int position, int num1, int ope, int num2, int result, bool reverse = false) {
		GameObject go1 = null;
		GameObject go2 = null;
		GameObject go3 = null;
		GameObject go4 = null;
		GameObject resulToAnsewe = null;
		GameObject resultCopy = null;
		switch(position) {
		case 0:
			go1 = MathGUI.instance.listNumber[num1];
			go2 = MathGUI.instance.listOperator[ope];
			go3 = MathGUI.instance.listNumber[num2];
			go4 = MathGUI.instance.listNumber[result];
			
			resulToAnsewe = MathGUI.instance.listNumber[num1];
			resultCopy = MathGUI.instance.listNumber[this.getOtherResultNumber(num1)];
			
			break;
		case 1:
			go1 = MathGUI.instance.listNumber[num1];
			go2 = MathGUI.instance.listOperator[ope];
			go3 = MathGUI.instance.listNumber[num2];
			go4 = MathGUI.instance.listNumber[result];
			
			resulToAnsewe = MathGUI.instance.listOperator[ope];
			resultCopy = MathGUI.instance.listOperator[this.getOtherResultOperator(ope,num1,num2,result)];
			
			break;
		case 2:
			go1 = MathGUI.instance.listNumber[num1];
			go2 = MathGUI.instance.listOperator[ope];
			go3 = MathGUI.instance.listNumber[num2];
			go4 = MathGUI.instance.listNumber[result];
			
			resulToAnsewe = MathGUI.instance.listNumber[num2];
			resultCopy = MathGUI.instance.listNumber[this.getOtherResultNumber(num2)];

			break;
		case 3:
			go1 = MathGUI.instance.listNumber[num1];
			go2 = MathGUI.instance.listOperator[ope];
			go3 = MathGUI.instance.listNumber[num2];
			go4 = MathGUI.instance.listNumber[result];
			
			resulToAnsewe = MathGUI.instance.listNumber[result];
			resultCopy = MathGUI.instance.listNumber[this.getOtherResultNumber(result)];

			break;
		}
		this.createQuestion(go1,go2,go3,go4,resulToAnsewe,position, reverse);
		this.creatAnswer(resulToAnsewe, resultCopy);
	}

	/// <summary>
	/// The correct piece is the comparison sign and its distractor is another entry of listCompare;
	/// mode sets the layout as in ShowMathType2GUI.
	/// </summary>
	void HandleHidePostionOfCompare(int compare, int num1, int ope, int num2, int result, int mode = 0) {
		GameObject go1 = null;
		GameObject go2 = null;
		GameObject go3 = null;
		GameObject go4 = null;
		GameObject resulToAnsewe = null;
		GameObject resultCopy = null;

		go1 = MathGUI.instance.listNumber[num1];
		go2 = MathGUI.instance.listOperator[ope];
		go3 = MathGUI.instance.listNumber[num2];
		go4 = MathGUI.instance.listNumber[result];
		
		resulToAnsewe =  MathGUI.instance.listCompare[compare];
		resultCopy = this.getRandomCompare(compare);

		this.createQuestionCompare(go1,go2,go3,go4,resulToAnsewe, mode);
		this.creatAnswer(resulToAnsewe, resultCopy);
	}

	private GameObject getRandomCompare(int compare) {
		// aux starts at 0, so the loop draws only when compare is 0; for compare 1 or 2 index 0 is
		// returned without a draw.
		int aux = 0;
		while(aux == compare) {
			aux = Random.Range(0,MathGUI.instance.listCompare.Count);
		}
		return MathGUI.instance.listCompare[aux];
	}

	/// <summary>
	/// Operator indices 0-3 mean +, -, * and /, the same order RandomExpecialOperator uses to
	/// compute each result; any other index gives an empty string.
	/// </summary>
	string getOperatorBy(int operatorIndex) {
		string value = string.Empty;
		switch(operatorIndex) {
		case 0:
			value = "+";
			break;
		case 1:
			value = "-";
			break;
		case 2:
			value = "*";
			break;
		case 3:
			value = "/";
			break;
		}
		return value;
	}
	
	int getOtherResultOperator(int operatorIndex, int num1, int num2, int result) {
		int aux = operatorIndex;
		// With num2 of 1, * and / give the same value, for example 5 * 1 and 5 / 1 are both 5, so
		// the wrong operator offered is index 0 or 1, that is + or -.
		if (operatorIndex == 2 || operatorIndex == 3) {
			if (num1 == 1 || num2 == 1) {
				List<int> t = new List<int>();
				t.Add(0);
				t.Add(1);
				return Random.Range(0, t.Count);
			}
		}
		// When an operand is 0 or 1, another operator can give the same result, for example 2 + 0
		// and 2 - 0, and so can 2 + 2 and 2 * 2 or 4 - 2 and 4 / 2, so these cases go through a
		// check of the sum.
		if (num1 == 0 || num1 == 1 || num2 == 0 || num2 == 1 || num1 + num2 == num1 * num2 || num1 - num2 == num1 / num2) {
			// speacial case
			aux = this.RandomExpecialOperator(operatorIndex,num1,num2,result);
		} else {
			while(aux == operatorIndex) {
				aux = Random.Range(0,MathGUI.instance.listOperator.Count);
			}
		}
		return aux;
	}
	
	/// <summary>
	/// Makes up to 31 draws (i from 0 to 30) and keeps the first operator whose value for num1 and
	/// num2 differs from result. / needs a nonzero num2 and uses integer division, so 7 / 2 counts
	/// as 3. For 2 and 0 with result 2, + and - are rejected and * (giving 0) is accepted.
	/// </summary>
	int RandomExpecialOperator(int operatorIndex, int num1, int num2, int result) {
		int aux = operatorIndex;
		bool ok = false;
		int i = 0;
		for (; i <= 30; ++i) {
			aux = Random.Range(0,MathGUI.instance.listOperator.Count);
			switch(aux) {
			case 0:
				if (num1 + num2 != result) {
					ok = true;
				}
				break;
			case 1:
				if (num1 - num2 != result) {
					ok = true;
				}
				break;
			case 2:
				if (num1 * num2 != result) {
					ok = true;
				}
				break;
			case 3:
				if (num2 != 0 && (num1 / num2) != result) {
					ok = true;
				}
				break;
			}
			
			if (ok == true) {
				break;
			}
		}

		// Falls back to a fixed pair only when no draw matched.
		if (!ok) {
			aux = this.GetSpecialOperator(operatorIndex);
		}

		return aux;
	}

	/// <summary>
	/// Fallback that switches to the other pair: + or * yields - or /, and - or / yields + or *,
	/// each with even odds; any other index gives 0.
	/// </summary>
	int GetSpecialOperator(int operatorIndex) {
		List<int> t = new List<int>();
		
		switch(operatorIndex) {
		case 0:
		case 2:
			t.Add(1);
			t.Add(3);
			break;
		case 1:
		case 3:
			t.Add(0);
			t.Add(2);
			break;
		}
		
		if (t.Count == 0) {
			return 0;
		}
		return t[Random.Range(0, t.Count)];
	}

	int getOtherResultNumber(int number) {
		int aux = number;
		// The wrong number stays within 3 of the correct one, clamped to Config.minNumber and
		// Config.maxNumber, and the +1 makes the top inclusive for the integer Random.Range. If
		// the bounds were 0 and 10, number 9 would draw from 6-10, redrawing on 9.
		int maxCompare = (number + 3) > Config.maxNumber ? Config.maxNumber : number + 3;
		int minCompare = (number - 3) < Config.minNumber ? Config.minNumber : number - 3;
		while(aux == number) {
			aux = Random.Range(minCompare, maxCompare + 1);
		}
		return aux;
	}
	
	/// <summary>
	/// The normal layout runs num1, operator and num2 rightward from the top-left slot, with the
	/// equals sign in the centre and the result at bottom-right. Reverse puts num2 at bottom-right,
	/// builds leftward and moves the result to top-left.
	/// </summary>
	void createQuestion(GameObject go1, GameObject go2, GameObject go3, GameObject go4, GameObject gobjResult, int position, bool reverse=false) {
		this.DestroyGUI();
		this.goContainer = new GameObject();
		GameObject obj1 = Instantiate(go1, Vector3.zero, this.transform.rotation) as GameObject;
		GameObject obj2 = Instantiate(go2, Vector3.zero, this.transform.rotation) as GameObject;
		GameObject obj3 = Instantiate(go3, Vector3.zero, this.transform.rotation) as GameObject;
		GameObject obj4 = Instantiate(MathGUI.instance.prefabEqual, Vector3.zero, this.transform.rotation) as GameObject;
		GameObject obj5 = Instantiate(go4, Vector3.zero, this.transform.rotation) as GameObject;
		obj1.transform.parent = this.goContainer.transform;
		obj2.transform.parent = this.goContainer.transform;
		obj3.transform.parent = this.goContainer.transform;
		obj4.transform.parent = this.goContainer.transform;
		obj5.transform.parent = this.goContainer.transform;
		if (reverse) {
			// update position
			obj3.transform.localPosition = this.lstPos[8];
			// The order matters here because each getPosLine call measures from the piece placed
			// just before it.
			obj2.transform.localPosition = this.getPosLineBot(obj2,obj3);
			obj1.transform.localPosition = this.getPosLineBot(obj1,obj2);
			obj4.transform.localPosition  = this.lstPos[4];
			obj5.transform.localPosition = this.lstPos[0];
		} else {
			obj1.transform.localPosition = this.lstPos[0];
			obj2.transform.localPosition = this.getPosLineTop(obj2,obj1);
			obj3.transform.localPosition = this.getPosLineTop(obj3,obj2);
			obj4.transform.localPosition  = this.lstPos[4];
			obj5.transform.localPosition = this.lstPos[8];
		}

		this.qGO = Instantiate(MathGUI.instance.prefabQuest, Vector3.zero, this.transform.rotation) as GameObject;

		this.qGO.transform.parent = this.goContainer.transform;
		// The question mark has to land on the hidden piece, so this switch follows the same
		// layout as the placement above; position 3 in reverse, for example, uses slot 0, where
		// the result was put.
		int pos = position;
		if (!reverse) {
			switch(pos) {
			case 0:
				this.qGO.transform.localPosition = this.lstPos[0];
				this.answerGO = obj1;
				break;
			case 1:
				this.qGO.transform.localPosition = obj2.transform.localPosition;
				this.answerGO = obj2;
				break;
			case 2:
				this.qGO.transform.localPosition = obj3.transform.localPosition;
				this.answerGO = obj3;
				break;
			case 3:
				this.qGO.transform.localPosition = this.lstPos[8];
				this.answerGO = obj5;
				break;
			}
		} else {
			switch(pos) {
			case 0:
				this.qGO.transform.localPosition = obj1.transform.localPosition;
				this.answerGO = obj1;
				break;
			case 1:
				this.qGO.transform.localPosition = obj2.transform.localPosition;
				this.answerGO = obj2;
				break;
			case 2:
				this.qGO.transform.localPosition = this.lstPos[8];
				this.answerGO = obj3;
				break;
			case 3:
				this.qGO.transform.localPosition = this.lstPos[0];
				this.answerGO = obj5;
				break;
			}
		}
		this.StartEffectQuestion();
		this.createBackground();
		// The 90-degree Y turn leaves the flat sprite edge-on, so only the question mark shows
		// until the reveal turns it back.
		this.answerGO.transform.Rotate(new Vector3(0,90,0));
	}

	void createQuestionCompare(GameObject go1, GameObject go2, GameObject go3, GameObject go4, GameObject gobjResult, int mode = 0) {
		this.DestroyGUI();
		this.goContainer = new GameObject();
		GameObject obj1 = Instantiate(go1, Vector3.zero, this.transform.rotation) as GameObject;
		GameObject obj2 = Instantiate(go2, Vector3.zero, this.transform.rotation) as GameObject;
		GameObject obj3 = Instantiate(go3, Vector3.zero, this.transform.rotation) as GameObject;
		GameObject obj4 = Instantiate(gobjResult, Vector3.zero, this.transform.rotation) as GameObject;
		GameObject obj5 = Instantiate(go4, Vector3.zero, this.transform.rotation) as GameObject;
		
		obj1.transform.parent = this.goContainer.transform;
		obj2.transform.parent = this.goContainer.transform;
		obj3.transform.parent = this.goContainer.transform;
		obj4.transform.parent = this.goContainer.transform;
		obj5.transform.parent = this.goContainer.transform;
		// Mode 0 hides the operator and num2, so only num1, the sign and the other number show
		// across the middle row. Modes 1 and 2 use createQuestion's two row layouts, and only
		// those two modes add the background.
		if (mode == 0) {
			obj1.transform.localPosition = this.lstPos[3];
			obj2.SetActive(false);
			obj3.SetActive(false);
			obj4.transform.localPosition  = this.lstPos[4];
			obj5.transform.localPosition = this.lstPos[5];
		} else if (mode == 1) {
			obj1.transform.localPosition = this.lstPos[0];
			obj2.transform.localPosition = this.getPosLineTop(obj2,obj1);
			obj3.transform.localPosition = this.getPosLineTop(obj3,obj2);
			obj4.transform.localPosition  = this.lstPos[4];
			obj5.transform.localPosition = this.lstPos[8];
			this.createBackground();
		} else {
			// update position
			obj3.transform.localPosition = this.lstPos[8];
			obj2.transform.localPosition = this.getPosLineBot(obj2,obj3);
			obj1.transform.localPosition = this.getPosLineBot(obj1,obj2);
			obj4.transform.localPosition  = this.lstPos[4];
			obj5.transform.localPosition = this.lstPos[0];
			this.createBackground();
		}
		
		this.qGO = Instantiate(MathGUI.instance.prefabQuest, Vector3.zero, this.transform.rotation) as GameObject;
		
		this.qGO.transform.parent = this.goContainer.transform;
		// The sign always sits in slot 4, so the question mark goes there in every mode.
		this.qGO.transform.localPosition = this.lstPos[4];
		this.answerGO = obj4;

		this.StartEffectQuestion();
		this.answerGO.transform.Rotate(new Vector3(0,90,0));
	}
	
	public void DestroyGUI() {
		// Destroy takes effect at the end of the frame, after which the blink methods' null checks
		// end their loops. Destroying goContainer also removes every piece parented to it.
		com.briribex.Async.KillCallById("MathAnswerBlink");
		Destroy(this.qGO);
		Destroy(this.answerGO);
		Destroy(this.goContainer);
	}
	
	void creatAnswer(GameObject gobjResult, GameObject gobjOtherresult) {
		Vector3 ScaleSize = new Vector3(1.8f,1.8f,1);
		// Passes the correct prefab and the distractor at 1.8 scale on x and y; the reveal starts
		// when ResultControl calls callbakcFunction.
		this.resultControl.handleCreateResult(gobjResult, gobjOtherresult, ScaleSize, callbakcFunction);
	}
	
	public void callbakcFunction() {
		this.StartEffectAfterSelectQuestion ();
	}
	
	/// <summary>
	/// Side slots use x of 340, except slots 0 and 8, which sit at 370.
	/// </summary>
	void createPosition() {
		this.lstPos.Add(new Vector3(-370,450,0));
		this.lstPos.Add(new Vector3(0,450,0));
		this.lstPos.Add(new Vector3(340,450,0));
		this.lstPos.Add(new Vector3(-340,170,0));
		this.lstPos.Add(new Vector3(0,170,0));
		this.lstPos.Add(new Vector3(340,170,0));
		this.lstPos.Add(new Vector3(-340,-110,0));
		this.lstPos.Add(new Vector3(0,-110,0));
		this.lstPos.Add(new Vector3(370,-110,0));
	}
	
	/// <summary>
	/// Places currentGo to the right of beforeGo on the same row, edge to edge plus distance, with
	/// sprite widths halved as integers. With beforeGo at x -370 and width 100 and a current width
	/// of 80, the result is -370 + 50 + 40 + 50 = -230.
	/// </summary>
	Vector3 getPosLineTop(GameObject currentGo, GameObject beforeGo) {
		UISprite curSprite = currentGo.transform.GetComponent<UISprite>();
		UISprite beforeSprite = beforeGo.transform.GetComponent<UISprite>();
		float x = beforeGo.transform.localPosition.x + beforeSprite.width/2 + curSprite.width/2 + this.distance;
		return new Vector3(x, beforeGo.transform.localPosition.y, 0);
	}
	
	/// <summary>
	/// Mirror of getPosLineTop that places currentGo to the left, used when a row is built from its
	/// right end.
	/// </summary>
	Vector3 getPosLineBot(GameObject currentGo, GameObject beforeGo) {
		UISprite curSprite = currentGo.transform.GetComponent<UISprite>();
		UISprite beforeSprite = beforeGo.transform.GetComponent<UISprite>();
		float x = beforeGo.transform.localPosition.x - beforeSprite.width/2 - curSprite.width/2 - this.distance;
		return new Vector3(x, beforeGo.transform.localPosition.y, 0);
	}

	void StartEffectQuestion() {
		this.EffectQuestionFadeOut ();
	}
	
	/// <summary>
	/// Fade out and fade in call each other through delayed calls, so the blinking lasts until qGO
	/// is destroyed. The null check is what ends it, and the calls share one id, so the next
	/// question's blink replaces this one.
	/// </summary>
	void EffectQuestionFadeOut() {
		if (this.qGO == null) {
			return;
		}

		float timeTween = AnimationConfig.instance.TimeQuestFadeOut;
		Color colorTween = AnimationConfig.instance.ColorQuestFadeOut;
		TweenColor.Begin(this.qGO, timeTween, colorTween);
		
		com.briribex.Async.Call(() => {
			this.EffectQuestionFadeIn();
		}, timeTween, "MathQuestionBlink", null);
	}
	
	void EffectQuestionFadeIn() {
		if (this.qGO == null) {
			return;
		}

		float timeTween = AnimationConfig.instance.TimeQuestFadeIn;
		// Starts from the sprite's colour after the fade-out and raises only alpha to 1, so the
		// RGB of the configured fade-out colour stays.
		Color colorTween = this.qGO.GetComponent<UISprite>().color;
		colorTween.a = 1;
		TweenColor.Begin(this.qGO, timeTween, colorTween);
		
		com.briribex.Async.Call(() => {
			this.EffectQuestionFadeOut();
		}, timeTween, "MathQuestionBlink", null);
	}
	
	/// <summary>
	/// Runs the reveal as delayed steps. With rotate time T and answer effect time E, answerGO
	/// turns back at T, its blink starts at 2T and handleChooseAnswer runs at 2T + E; T of 0.5 and
	/// E of 1 give 0.5, 1.0 and 2.0 seconds.
	/// </summary>
	void StartEffectAfterSelectQuestion() {
		float timeTween = AnimationConfig.instance.TimeRotateAnswer;
		Quaternion rotationTo = this.qGO.transform.rotation;
		rotationTo.y = 1;
		TweenRotation.Begin(this.qGO, timeTween, rotationTo);

		float delay = timeTween;
		com.briribex.Async.Call(() => {
			this.EffectAfterSelectQuestionRotateAnswer();
		}, delay, null, null);

		delay += timeTween;
		com.briribex.Async.Call(() => {
			this.StarEffectAnser();	
		}, delay, null, null);

		delay += AnimationConfig.instance.TimeAnswerEffect;
		com.briribex.Async.Call(() => {
			this.resultControl.handleChooseAnswer();	
		}, delay, null, null);
	}

	void EffectAfterSelectQuestionRotateAnswer() {
		float timeTween = AnimationConfig.instance.TimeRotateAnswer;
		// The target is what LookRotation returns for a zero vector, used to turn answerGO back
		// from its 90-degree Y turn.
		Quaternion rotationTo = Quaternion.LookRotation(new Vector3(0,0,0));
		TweenRotation.Begin(this.answerGO, timeTween, rotationTo);
	}
	
	void StarEffectAnser() {
		this.fadeOut ();
	}
	
	/// <summary>
	/// Blinks the answer the same way as the question mark, until answerGO is destroyed or
	/// DestroyGUI stops it.
	/// </summary>
	void fadeOut() {
		if (this.answerGO == null) {
			return;
		}

		float timeTween = AnimationConfig.instance.TimeQuestFadeOut;
		Color colorTween = AnimationConfig.instance.ColorQuestFadeOut;
		TweenColor.Begin(this.answerGO, timeTween, colorTween);
		
		com.briribex.Async.Call(() => {
			this.fadeIn();
		}, timeTween, "MathAnswerBlink", null);
	}
	
	void fadeIn() {
		if (this.answerGO == null) {
			return;
		}

		float timeTween = AnimationConfig.instance.TimeQuestFadeIn;
		Color colorTween = this.answerGO.GetComponent<UISprite>().color;
		colorTween.a = 1;
		TweenColor.Begin(this.answerGO, timeTween, colorTween);
		
		com.briribex.Async.Call(() => {
			this.fadeOut();
		}, timeTween, "MathAnswerBlink", null);
	}
	
	void createBackground() {
		GameObject go = Instantiate(MathGUI.instance.background, Vector3.zero, this.transform.rotation) as GameObject;
		go.transform.parent = this.goContainer.transform;
		// The background sits at the centre slot's position and belongs to goContainer, so
		// DestroyGUI removes it with the rest.
		go.transform.localPosition = new Vector3(0,170,0);
	}
}
