/*
 * Drives the main menu. Awake resets shared Model flags and sounds, and Start wires the buttons,
 * starts background music and shows the version text. Most click handlers play the button sound
 * and open a popup or screen. The testing button leads into play: it resets Model, chooses the map
 * and swaps the menu for the loading view.
 */
using UnityEngine;

public class MenuView : MonoBehaviour {
	public PopupManager popupManager;
	public UIButton btnPlay;
	public UIButton btnTestting;
	public UIButton btnShare;
	public UIButton btnTop;
	public UIButton btnSetting;
	public UIButton btnRateGame;

	public bool hideSpecialVersion = false;

	public GameObject LoadingView;
	public UILabel textVersion;

	void Awake() {
		Model.IsLoader = true;
		SoundManager.ClearAllSound ();
		Model.hideSpecialVersion = hideSpecialVersion;
	}
	
	void Start () {
		this.InitEvent();
		SoundManager.PlayBGSound(KAudioClip.BACKGROUND);
		this.textVersion.text = "V " + Config.bundleVersion;
		// The play toggle is switched on unless Config.IsShowMenuPlay was set before this Start,
		// and the flag is then cleared, so it affects one Start only.
		if (!Config.IsShowMenuPlay) {
			btnPlay.GetComponent<UIToggle>().value = true;
		}
		Config.IsShowMenuPlay = false;
	}
	
	/// <summary>
	/// Each handler is removed before it is added, so calling InitEvent again leaves one
	/// subscription per button; unassigned buttons are skipped.
	/// </summary>
	void InitEvent() {
		if (this.btnPlay != null) {
			UIEventListener.Get(this.btnPlay.gameObject).onClick -= this.HandlePlay;
			UIEventListener.Get(this.btnPlay.gameObject).onClick += this.HandlePlay;
		}
		if (this.btnTestting != null) {
			UIEventListener.Get(this.btnTestting.gameObject).onClick -= this.HandlePlayTesting;
			UIEventListener.Get(this.btnTestting.gameObject).onClick += this.HandlePlayTesting;
		}
		if (this.btnSetting != null) {
			UIEventListener.Get(this.btnSetting.gameObject).onClick -= this.HandlePlaySetting;
			UIEventListener.Get(this.btnSetting.gameObject).onClick += this.HandlePlaySetting;
		}
		if (this.btnTop != null) {
			UIEventListener.Get(this.btnTop.gameObject).onClick -= this.HandlePlayTop;
			UIEventListener.Get(this.btnTop.gameObject).onClick += this.HandlePlayTop;
		}
		if (this.btnShare != null) {
			UIEventListener.Get(this.btnShare.gameObject).onClick -= this.HandlePlayShare;
			UIEventListener.Get(this.btnShare.gameObject).onClick += this.HandlePlayShare;
		}
		if (this.btnRateGame != null) {
			UIEventListener.Get(this.btnRateGame.gameObject).onClick -= this.HandleRateGame;
			UIEventListener.Get(this.btnRateGame.gameObject).onClick += this.HandleRateGame;
		}
	}
	
	void Update () {
	
	}
	
	void HandlePlay(GameObject go) {
		SoundManager.PlaySound(KAudioClip.BUTTON, TypeSoundX.Sound, false);
	}
	
	void HandlePlayTesting(GameObject go) {
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen ("Game All");
		}
		// GetMapPlay must run first, because the Model.MapName passed to LoadingBrainGui comes
		// from it.
		this.GetMapPlay();
		LoadingBrainGui.UpdateBrainTypeChoose(Model.MapName);				
		LoadingView.SetActive(true);
		this.gameObject.SetActive (false);
		SoundManager.PlaySound(KAudioClip.BUTTON, TypeSoundX.Sound, false);
	}

	void GetMapPlay() {
		// Reset runs before the map fields are set. Beginners get the tutorial map, everyone else
		// the testing map, both in testing mode with the stored testing-mode high score.
		Model.Reset();
		if (Config.IsBeginer) {
			Model.MapName = "Tutorial_Map";
		} else {
			Model.MapName = "TestingMap";
		}	
		Model.chapterName = string.Empty;
		Model.isTestingMode = true;
		Model.BestScore = StarMapInfo.Instance.LoadHightScoreTestingMode();
	}

	void HandlePlayShare(GameObject go) {
		FacebookController.PostWithAuthCheck();
	}
	
	void HandlePlaySetting(GameObject go) {
		popupManager.ShowPopup(Popup.POPUP_SETTTING, null);
		SoundManager.PlaySound (KAudioClip.BUTTON, TypeSoundX.Sound, false);	
	}

	void HandlePlayTop(GameObject go) {
		LeaderBoardController.ShowLeaderBoardsUI ("HighScores");
		SoundManager.PlaySound(KAudioClip.BUTTON, TypeSoundX.Sound, false);	
	}

	void HandleRateGame(GameObject go) {
		string url = "market://details?id=com.talrerex.rightorwrong";
		AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create("Rate Us", "Help us by rate this app", url);
		SoundManager.PlaySound(KAudioClip.BUTTON, TypeSoundX.Sound, false);	
	}

	/// <summary>
	/// Returns the first map marked isReview, or TestingMap when none is or the list is empty.
	/// </summary>
	string GetChapterChoose() {
		if (MapControl.getAll().Count > 0) {
			foreach(Map map in MapControl.getAll()) {
				if (map.isReview) {					
					return map.Name;
				}
			}
			return "TestingMap";
		} else {
			return "TestingMap";	
		}
	}
}
