/*
 * Runs one two-choice question on a pair of buttons. handleCreateResult or
 * handleCreateResultImageColor puts the correct and the wrong answer under randomly chosen
 * buttons, sizes and wires the buttons, and starts a millisecond countdown that Update drains each
 * frame. A press freezes the timer, records the answer time, and then either hands off to a
 * supplied callback or grades the choice in handleChooseAnswer. A right answer scores by speed
 * through the mechanic config and spawns score effects, while a wrong answer or a timeout calls
 * the game controller's lose handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ResultControl : MonoBehaviour {

	public UIButton leftBtn;
	public UIButton rightBtn;
	public UISprite leftBtnImage;
	public UISprite rightBtnImage;
	public UILabel txtScore;
	public GameController gameController;
	public UISlider timeBarSlider;
	public GameObject effectScore;
	public GameObject effectBonus;
	/// <summary>
	/// Time bar colors by remaining fraction; ChangeColorTimebar reads indices 0, 1 and 2, so at
	/// least three entries are needed.
	/// </summary>
	public List<Color> timerBarColor;
	/// <summary>
	/// Score thresholds for combo sounds; GetIndexComboSound picks the first entry at or above the
	/// player's total.
	/// </summary>
	public List<int> lstSoundCombos;

	public Color selectedColor;
	public Color rightColor;
	public Color wrongColor;

	private GameObject goLeftAnswer;
	private GameObject goRightAnswer;
	private float timeStart;
	/// <summary>
	/// Remaining answer time in milliseconds, started from gameController.TimeAnswer and drained in
	/// Update; zero or less means no countdown is running.
	/// </summary>
	private float totalTimeDecrease;
	/// <summary>
	/// Milliseconds since the last one-second tick sound.
	/// </summary>
	private float timePast;
	/// <summary>
	/// Set once the bar enters its last color band, so the out-time sound and the flash coroutine
	/// start only once per question.
	/// </summary>
	bool isOutTime = false;
	
	/// <summary>
	/// True when the correct answer object, the first one passed to a create method, is parented
	/// under leftBtn.
	/// </summary>
	bool leftIsTrue = true;
	GameObject lSprite;
	GameObject rSprite;
	UISprite lIconRW;
	UISprite rIconRW;

	/// <summary>
	/// When set, a press calls this instead of grading; chooseLeft is already stored by then, so
	/// the callback can call handleChooseAnswer.
	/// </summary>
	EventHandlerFunction callbakcFunction = null;
	bool chooseLeft = false;
	float timeAnswer;
	bool isSelect = false;
	GameObject Arrow;
	/// <summary>
	/// Outward button shift computed by UpdateGUIfor; HandleMakeArrow reuses the value left by the
	/// last call, which is the right button's.
	/// </summary>
	private float distanceMove ;

	void Awake()
	{
		// The icons are looked up first so that HideAllResultGUI, called here and at each new
		// question, can deactivate them.
		GetResultGUI();
	}

	void GetResultGUI()
	{
		// Each button needs a child named RightWrongUI with a UISprite; it shows the tick or cross
		// after grading.
		lIconRW = leftBtn.transform.FindChild("RightWrongUI").gameObject.GetComponent<UISprite>();
		rIconRW = rightBtn.transform.FindChild("RightWrongUI").gameObject.GetComponent<UISprite>();
		
		HideAllResultGUI();
	}
	
	void Start()
	{
		txtScore.text = "0";
	}

	void AddButtonEvent()
	{
		if(leftBtn != null)
		{
			// Removing before adding keeps a single subscription when showButton runs for many
			// questions; removing an absent handler does nothing.
			UIEventListener.Get(leftBtn.gameObject).onPress -= LeftChooseResult;
			UIEventListener.Get(leftBtn.gameObject).onPress += LeftChooseResult;
		}

		if(rightBtn != null)
		{
			UIEventListener.Get(rightBtn.gameObject).onPress -= RightChooseResult;
			UIEventListener.Get(rightBtn.gameObject).onPress += RightChooseResult;
		}
	}

	void RemoveButtonEvent()
	{
		if(leftBtn != null)
		{
			UIEventListener.Get(leftBtn.gameObject).onPress -= LeftChooseResult;
		}
		
		if(rightBtn != null)
		{
			UIEventListener.Get(rightBtn.gameObject).onPress -= RightChooseResult;
		}
	}

	void Update()
	{
		handleUpdateTimeBarSlider();
	}
	
	void handleUpdateTimeBarSlider()
	{
		// After a press the drain stops, so the bar keeps showing the time at which the player
		// answered.
		if(isSelect)
		{
			return;
		}
		
		// Reached when time ran out, was stopped, or TimeAnswer was zero or less; the bar is
		// emptied and its foreground hidden every frame.
		if(this.totalTimeDecrease <= 0)
		{
			this.timeBarSlider.value = 0;
			hideForegroundTimerBar();			
		}
		else
		{
			// Time.deltaTime is in seconds, so both counters move in milliseconds to match
			// TimeAnswer.
			this.totalTimeDecrease -= Time.deltaTime * 1000;
			this.timePast += Time.deltaTime *1000;
			// Ticks once per elapsed second until the bar reaches its last color band, where the
			// out-time sound takes over.
			if(this.timePast > 1000 && !this.isOutTime)
			{
				this.timePast = 0;
				SoundManager.PlaySound(KAudioClip.TIT_1S);
			}
			// Fraction of time left. For example, 1500 ms remaining of a 3000 ms TimeAnswer gives
			// 0.5, which picks timerBarColor[1].
			this.timeBarSlider.value = this.totalTimeDecrease / gameController.TimeAnswer;
			ChangeColorTimebar();
	
			// The frame the counter crosses zero is the timeout, and the question is lost as if
			// answered wrong.
			if(totalTimeDecrease <= 0)
			{
				this.handleLose();
				SoundManager.StopSound(KAudioClip.TIT_OUTTIME);
			}
		}
	}

	void hideForegroundTimerBar()
	{
		Transform foregroundTransform = this.timeBarSlider.transform.FindChild("Foreground");
		foregroundTransform.gameObject.SetActive(false);
	}

	void showForegroundTimerBar()
	{
		Transform foregroundTransform = this.timeBarSlider.transform.FindChild("Foreground");
		foregroundTransform.gameObject.SetActive(true);
	}

	void ChangeColorTimebar()
	{
		UISprite sprite = this.timeBarSlider.gameObject.transform.FindChild("Foreground").GetComponent<UISprite>();
		if(sprite == null)
		{
			return;
		}
		// Above 0.66 uses the first color, above 0.35 the second, and anything lower the third
		// plus the out-time alarm.
		if(timeBarSlider.value > 0.66f)
		{
			sprite.color = this.timerBarColor[0];
		}
		else if(timeBarSlider.value > 0.35f)
		{
			sprite.color = this.timerBarColor[1];		
		}
		else
		{
			sprite.color = this.timerBarColor[2];
			if(!this.isOutTime)
			{
				SoundManager.PlaySound(KAudioClip.TIT_OUTTIME, TypeSoundX.Sound, true);			
				this.StartCoroutine(this.PlayAnimationTimeBarOutTime());
				this.isOutTime = true;
			}
		}
	}
	
	public void handleCreateResult(GameObject leftGO, GameObject rightGO, Vector3 scale, EventHandlerFunction callbakcFunction = null)
	{		
		HideAllResultGUI();
		
		// Range(0, 2) on ints returns 0 or 1, so the correct answer lands on either side with even
		// odds.
		leftIsTrue = UnityEngine.Random.Range(0, 2) == 1? true : false;
		
		lSprite = GameObject.Instantiate(leftGO) as GameObject;
		rSprite = GameObject.Instantiate(rightGO) as GameObject;
		
		// leftGO is treated as the correct answer; swapping the parents is what puts it on the
		// left or right button.
		lSprite.transform.parent = leftIsTrue ? leftBtn.transform : rightBtn.transform;
		rSprite.transform.parent = leftIsTrue ? rightBtn.transform : leftBtn.transform;

		if (lSprite.GetComponent<UISprite> () != null) {
			lSprite.GetComponent<UISprite> ().depth = 4;
		}
	
		if (rSprite.GetComponent<UISprite> () != null) {
			rSprite.GetComponent<UISprite> ().depth = 4;
		}
		
		lSprite.transform.localScale = scale;
		rSprite.transform.localScale = scale;
		
		lSprite.transform.localPosition = new Vector3(0, 0, 0);
		rSprite.transform.localPosition = new Vector3(0, 0, 0);

		// showButton must run before HandleMakeArrow because it sets the distanceMove that the
		// arrow position uses.
		showButton ();

		HandleMakeArrow();

		StartTimerCountDown();
		
		this.callbakcFunction = callbakcFunction;

		lSprite.layer = LayerMask.NameToLayer("NGUI2");
		rSprite.layer = LayerMask.NameToLayer("NGUI2");
	}

	public void handleCreateResultImageColor(ImageColor leftImgColor, ImageColor rightImgColor, EventHandlerFunction callbakcFunction = null)
	{		
		HideAllResultGUI();
		
		leftIsTrue = UnityEngine.Random.Range(0, 2) == 1? true : false;

		// Each ImageColor prefab must have children named Image and Stroke; Image is tinted from
		// ImageGUI's palette by colorIndex.
		lSprite = GameObject.Instantiate(leftImgColor.image) as GameObject;
		rSprite = GameObject.Instantiate(rightImgColor.image) as GameObject;

		// Set color
		UISprite leftSprite = lSprite.transform.FindChild("Image").GetComponent<UISprite> ();
		leftSprite.color = ImageGUI.instance.imageColors [leftImgColor.colorIndex];

		UISprite rightSprite = rSprite.transform.FindChild("Image").GetComponent<UISprite> ();
		rightSprite.color = ImageGUI.instance.imageColors [rightImgColor.colorIndex];

		lSprite.transform.parent = leftIsTrue ? leftBtn.transform : rightBtn.transform;
		rSprite.transform.parent = leftIsTrue ? rightBtn.transform : leftBtn.transform;

		// The root and its Stroke child go to the NGUI layer, unlike the NGUI2 layer used by
		// handleCreateResult.
		lSprite.layer = LayerMask.NameToLayer ("NGUI");
		lSprite.transform.FindChild ("Stroke").gameObject.layer = LayerMask.NameToLayer ("NGUI");
		rSprite.layer = LayerMask.NameToLayer ("NGUI");
		rSprite.transform.FindChild ("Stroke").gameObject.layer = LayerMask.NameToLayer ("NGUI");

		lSprite.transform.localScale = new Vector3(1, 1, 1);
		lSprite.transform.localPosition = new Vector3(0, 0, 0);

		rSprite.transform.localScale = new Vector3(1, 1, 1);
		rSprite.transform.localPosition = new Vector3(0, 0, 0);

		showButton();

		HandleMakeArrow();
	
		StartTimerCountDown();
		
		this.callbakcFunction = callbakcFunction;
	}

	void StartTimerCountDown()
	{
		// Clears the press flag so Update drains the new countdown.
		isSelect = false;
		ResetInfoTimeOut();
		this.timeStart = Time.time;
		this.totalTimeDecrease = this.gameController.TimeAnswer;
		// A TimeAnswer of zero or less hides the bar entirely, and the question never times out.
		if(totalTimeDecrease > 0)
		{
			this.timeBarSlider.gameObject.SetActive(true);
			showForegroundTimerBar();
		}
		else
		{	
			this.timeBarSlider.gameObject.SetActive(false);
		}
	}
	
	void StopTimerCountDown()
	{
		// Zeroing the remaining time stops the drain; handleUpdateTimeBarSlider then takes its
		// empty-bar branch unless isSelect makes it return first.
		this.timeStart = 0;
		this.totalTimeDecrease = 0;
	}

	void HideAllResultGUI()
	{	
		if(lSprite != null)
		{
			// Destroy takes effect at the end of the frame, so HideResultUI below also deactivates
			// the objects to hide them at once.
			GameObject.Destroy(lSprite);
		}
		if(rSprite != null)
		{
			GameObject.Destroy(rSprite);
		}
		
		HideResultUI();
		
		lIconRW.gameObject.SetActive(false);
		rIconRW.gameObject.SetActive(false);
	}
	
	void LeftChooseResult(GameObject go, bool isPress)
	{
		// Only the press-down edge counts, because the release also arrives here with isPress
		// false.
		if (!isPress) {
			return;		
		}
		isSelect = true;
		
		// Must come before StopTimerCountDown, which zeros timeStart; in reverse order the answer
		// time would be the whole Time.time in milliseconds.
		CalcTimeAnswer();
		// Unsubscribing both buttons makes the first press the only answer for this question.
		RemoveButtonEvent();
		StopTimerCountDown();
		ShowSelecteButton(this.leftBtnImage);
		
		// Stored before the callback runs, so a handleChooseAnswer call made from it grades the
		// left choice.
		chooseLeft = true;
		
		if (callbakcFunction != null) {
			callbakcFunction();
			return;
		}

		handleChooseAnswer();
	}
	
	void RightChooseResult(GameObject go, bool isPress)
	{
		if (!isPress) {
			return;
		}
		
		isSelect = true;

		CalcTimeAnswer();
		RemoveButtonEvent();
		StopTimerCountDown();
		ShowSelecteButton(this.rightBtnImage);

		chooseLeft = false;
		
		if (callbakcFunction != null) {
			callbakcFunction();
			return;
		}
		
		handleChooseAnswer();
	}

	/// <summary>
	/// Grades the stored choice against leftIsTrue and returns true only for a right answer. For
	/// example, chooseLeft false with leftIsTrue false means the right button held the correct
	/// answer, so it wins.
	/// </summary>
	public bool handleChooseAnswer()
	{
		if(IsTutorial())
		{
			// In the tutorial the arrow is removed and both colliders are re-enabled, undoing
			// HandleMakeArrow's lock on the wrong button.
			GameObject.Destroy(Arrow);
			rightBtn.GetComponent<BoxCollider>().enabled = true;
			leftBtn.GetComponent<BoxCollider>().enabled = true;
		}

		bool isHelpCorrect = false;
		if(chooseLeft)
		{
			if(leftIsTrue)
			{	
				UpdateImageFor(lIconRW, true);
				ShowRightChoose(this.leftBtnImage);
				handleWin();
				isHelpCorrect = true;
			}
			else
			{
				UpdateImageFor(lIconRW, false);
				ShowWrongChoose(this.leftBtnImage);
				handleLose();
			}
		}
		else
		{
			if(!leftIsTrue)
			{										
				UpdateImageFor(rIconRW, true);
				ShowRightChoose(this.rightBtnImage);
				handleWin();
				isHelpCorrect = true;
			}
			else
			{
				UpdateImageFor(rIconRW, false);
				ShowWrongChoose(this.rightBtnImage);
				handleLose();
			}
		}
		return isHelpCorrect;
	}
	
	void HideResultUI()
	{
		if(lSprite != null)
		{
			lSprite.SetActive(false);
		}
		if(rSprite != null)
		{
			rSprite.SetActive(false);
		}		
	}
	
	void UpdateImageFor(UISprite sprite, bool isTrue)
	{
		sprite.spriteName = isTrue == true ? Texturekeys.ICON_RIGHT : Texturekeys.ICON_WRONG;
		sprite.gameObject.SetActive(true);
		ShowEffAnswer( sprite.gameObject );
	}
	
	void handleWin()
	{
		// The first right answer ends first-training mode, which also makes IsTutorial false
		// unless the map is Tutorial_Map.
		if (Model.isFirstTraining) {
			Model.isFirstTraining = false;		
		}
		
		// timeAnswer was set by CalcTimeAnswer when the button was pressed.
		int scoreAnswer = this.GetScore( this.timeAnswer );
		Model.playerInfo.UpdateScore( scoreAnswer );
		
		Debug.Log ( "********Score: " + Model.playerInfo.GetScore() );	
		showEffectScore( scoreAnswer );
		ShowEffectBonus( scoreAnswer );
		ShowSoundScore( scoreAnswer );
		this.StopTimerCountDown();
		SoundManager.StopSound(KAudioClip.TIT_OUTTIME);
	}
    
	void CalcTimeAnswer()
	{
		// Seconds to milliseconds; a press 2.4 s after StartTimerCountDown gives 2400.
		this.timeAnswer = ( Time.time - this.timeStart ) * 1000;
	}

	/// <summary>
	/// Returns the tier of the first threshold the answer time is under. With TimeAmazing 1000,
	/// TimeExcellent 2000 and TimeGood 3000, an answer of 2400 ms earns ScoreGood, and 3000 ms or
	/// more earns 1.
	/// </summary>
	int GetScore(float timeAnswer)
	{
		int score = 0;
		MechanicConfig mechanicConfig = this.gameController.getCurrenMechanicConfig();

		if (timeAnswer < mechanicConfig.TimeAmazing) {
			score = Config.ScoreAmazing;				
		}
		else if (timeAnswer < mechanicConfig.TimeExcellent) {
			score = Config.ScoreExcellence;				
		}
		else if (timeAnswer < mechanicConfig.TimeGood) {
			score = Config.ScoreGood;				
		}
		else {		
			score = 1;				
		}
		return score;
	}

	void handleLose()
	{
		this.RemoveButtonEvent();
		this.StopTimerCountDown();
		this.totalTimeDecrease = 0;
		// The game controller decides what a loss does; this class only ends the question's input,
		// timer and sounds.
		this.gameController.HandleLoseGame();
		SoundManager.PlaySound(KAudioClip.WRONG);
		SoundManager.StopSound(KAudioClip.TIT_OUTTIME);
	}

	// Animation GUI score
	void showEffectScore( int score)
	{
		// The spawned effect gets this answer's points as its label text and a back-reference to
		// this controller.
		GameObject goEffectScore = GameObject.Instantiate(this.effectScore, new Vector3( 0, 0, 0), this.effectScore.transform.rotation) as GameObject;
		UILabel uiLable = goEffectScore.GetComponent<UILabel>();
		uiLable.text = score.ToString();

		EffectScore effectScore = goEffectScore.GetComponent<EffectScore>();
		effectScore.resultControl = this;
	}

	// Finish Effect GUI score
	public void FisnishEffScore()
	{
		// Shows the running total, which handleWin already raised by this answer's points.
		txtScore.text = Model.playerInfo.GetScore().ToString();		
		// Zoom in / out txt text score
		AnimateTextScore ();
		// play combo sound
		int index = GetIndexComboSound();
		// The combo sound is COMBO_SOUND offset by the 1-based index from GetIndexComboSound.
		SoundManager.PlaySound(KAudioClip.COMBO_SOUND + index);
		// Create next question
		gameController.CreateNextQuestion();
	}		

	// Zoom in / out txt text score
	void AnimateTextScore()
	{
		// zoom in
		TweenScale.Begin(this.txtScore.gameObject, 0.15f, new Vector3( 1.5f, 1.5f, 1.5f));

		// zoom out
		com.briribex.Async.Call ( () =>{

			// Runs after the 0.15 s zoom-in ends and returns the label to normal size.
			TweenScale.Begin(this.txtScore.gameObject, 0.15f, new Vector3( 1f, 1f, 1f));

		}, 0.15f );
	}

	// Animation GUI Bonus score
	void ShowEffectBonus(int score)
	{
		// Scores of 1 or less, such as GetScore's slow-answer score of 1, get no bonus effect.
		if (score <= 1) {
			return;		
		}

		GameObject go = GameObject.Instantiate (this.effectBonus, new Vector3 (0, 0, 0), this.effectBonus.transform.rotation) as GameObject;
		EffectBonus eBonus = go.GetComponent<EffectBonus> ();
		eBonus.score = score;
		go.transform.parent = gameObject.transform;
	}

	// show sound effect by score
	void ShowSoundScore(int score)
	{
		// Checks from the highest tier down, so a score gets the best tier it reaches.
		if (score >= Config.ScoreAmazing) {
			SoundManager.PlaySound(KAudioClip.AMAZING);			
		}
		else if (score >= Config.ScoreExcellence) {
			SoundManager.PlaySound(KAudioClip.EXCELLENT);			
		}
		else if (score >= Config.ScoreGood) {
			SoundManager.PlaySound(KAudioClip.GOOD);	
		}
		else {
			SoundManager.PlaySound(KAudioClip.RIGHT);					
		}
	}

	// show button
	public void showButton()
	{	
		this.leftBtn.gameObject.SetActive (true);
		this.rightBtn.gameObject.SetActive (true);
		// Resizes each button's collider to its image and shifts the button outward; the right
		// button runs second, so its shift is what distanceMove keeps.
		UpdateGUIfor(leftBtn, leftBtnImage,true);
		UpdateGUIfor(rightBtn, rightBtnImage,false);
		this.leftBtnImage.gameObject.SetActive (true);
		this.rightBtnImage.gameObject.SetActive (true);
		AddButtonEvent ();
	}
	void UpdateGUIfor(UIButton uiBtn , UISprite goSprite,bool isLeft)
	{
		BoxCollider colider = uiBtn.GetComponent<BoxCollider> ();
		// Half the width gained. A 300-wide image with a 200-wide collider gives 50; once the
		// collider matches the image, later calls give 0 and the buttons stay put.
		distanceMove = (goSprite.width - colider.size.x)/2;
		colider.size = new Vector3 (goSprite.width, goSprite.height, 0);
		if(isLeft)
		{
			// Left moves left and right moves right, so each button grows away from the center.
			uiBtn.transform.localPosition -= new Vector3(distanceMove,0,0);
		}
		else
		{
			uiBtn.transform.localPosition += new Vector3(distanceMove,0,0);
		}
		
	}


	// hide button
	public void hideButton()
	{
		this.leftBtn.gameObject.SetActive (false);
		this.rightBtn.gameObject.SetActive (false);
		this.leftBtnImage.gameObject.SetActive (false);
		this.rightBtnImage.gameObject.SetActive (false);
	}
	
	// get Index combo sound by score
	int GetIndexComboSound()
	{
		// Returns the 1-based position of the first threshold at or above the total, or the count
		// if there is none. With thresholds 10, 20, 30, a total of 15 gives 2, 40 gives 3, and an
		// empty list gives 0.
		int sizeList = this.lstSoundCombos.Count;
		int score = Model.playerInfo.GetScore ();
		for (int i = 0; i< sizeList; i++) {
			if(this.lstSoundCombos[i] >= score)
			{
				return i+1;
			}
		}
		return sizeList;
	}

	void ResetInfoTimeOut()
	{
		this.timePast = 0;
		this.isOutTime = false;
	}

	void ShowEffAnswer(GameObject go)
	{
		// Starts the icon at ten times its size and shrinks it to normal over 0.1 s.
		go.transform.localScale = new Vector3 ( 10f, 10f, 1f );
		TweenScale.Begin( go, 0.1f, Vector3.one).method = UITweener.Method.Linear;
	}

	IEnumerator PlayAnimationTimeBarOutTime()
	{
		UISprite sprite = this.timeBarSlider.gameObject.transform.FindChild("Foreground").GetComponent<UISprite>();
		// Four red and white cycles of 0.2 s each, about 0.8 s of flashing.
		for(int i = 0; i <= 3; i++)
		{
			TweenColor.Begin(sprite.gameObject, 0.1f, Color.red);
			yield return new WaitForSeconds(0.1f);
			
			TweenColor.Begin(sprite.gameObject, 0.1f, Color.white);
			yield return new WaitForSeconds(0.1f);
		}
		
	}
	
	void ShowSelecteButton(UISprite uiButton)
	{
		uiButton.color = this.selectedColor;
	}

	void ShowDeSelectButton(UISprite uiButton)
	{
		uiButton.color = Color.white;
	}

	void ShowRightChoose(UISprite uiButton)
	{
		uiButton.color = this.rightColor;
	}
	
	void ShowWrongChoose(UISprite uiButton)
	{
		uiButton.color = this.wrongColor;
	}

	public void ResetUI()
	{
		this.hideButton();
		this.ShowDeSelectButton(this.leftBtnImage);
		this.ShowDeSelectButton(this.rightBtnImage);
		this.timeBarSlider.gameObject.SetActive(false);
	}

	// handle Make Arrow
	void HandleMakeArrow ()
	{
		if(IsTutorial())
		{
			Arrow = Instantiate(ImageGUI.instance.ArrowGO) as GameObject;
			Arrow.transform.parent = this.gameObject.transform;
			Arrow.transform.localScale = new Vector3(1,1,1);
			// Sits at y -300 and at x -270 or 270 on the correct side, then moves by distanceMove
			// to follow that button's outward shift.
			Arrow.transform.localPosition = new Vector3(leftIsTrue? -270 :270,-300);
			if(leftIsTrue)
			{
				Arrow.transform.localPosition -= new Vector3(distanceMove,0,0);
				// Disabling the wrong button's collider leaves only the correct answer pressable;
				// handleChooseAnswer turns it back on.
				rightBtn.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				Arrow.transform.localPosition += new Vector3(distanceMove,0,0);
				leftBtn.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	
	bool IsTutorial()
	{
		// Tutorial mode holds during first training or on the map named Tutorial_Map.
		if(Model.isFirstTraining || Model.MapName == "Tutorial_Map")
		{
			return true;
		}
		return false;
	}

}
