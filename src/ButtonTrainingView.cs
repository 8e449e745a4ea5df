/*
 * Drives a training-mode button. It either launches its map or, for maps listed in
 * Config.SpeciaType while Model.hideSpecialVersion is set, shows a disabled look with no click
 * handler. Start and UpdateInfo apply the same check, so a button configured in the inspector
 * works without UpdateInfo. A click records the map in the static Model, shows the loading view,
 * resets the model and enters the "Main" scene in testing mode.
 */
using UnityEngine;
using System;

public class ButtonTrainingView : MonoBehaviour
{
	public TextAsset map;
	public UIButton btnPlay;
	public UISprite bg;
	public UISprite image;
	public UISprite label;
	public string chapterName = string.Empty;
	public int chapter;
	public string mapName = string.Empty;
	public int mapIndex;
	
	private int bestScore;
	public GameObject LoadingView;
	[HideInInspector]
	public GameObject TrainingView;

	// Use this for initialization
	void Start ()
	{
		
		Map map = MapControl.get(mapName);
		// A special mode that UpdateInfo disabled stays without a click handler.
		if(!(Model.hideSpecialVersion && isInSpeciaType(mapName))){
			ActiveButton (map);
		}
	}
	#region update ui
	
	public void UpdateInfo ( string chapterName,
					 		int chapter,
							int mapIndex,
							string mapName)
	{
		this.chapterName = chapterName;
		this.chapter = chapter;
		this.mapName = mapName;
		this.mapIndex = mapIndex;
		
		Map map = MapControl.get(mapName);	
		// Cached here so a click can hand the map's best chart score to Model.BestScore.
		bestScore = ScoreControl.getBestChartScore(mapName);
		
		if(Model.hideSpecialVersion && isInSpeciaType(mapName)){
			DeActivButton(map);
		}else{
			image.spriteName = map.Image;
			label.spriteName = map.ImageName;
			ActiveButton (map);	
		}
		
	}
	
	private bool isInSpeciaType(string mapName){
		return Config.SpeciaType.Contains(mapName);
	}
	
	
	private void DeActivButton (Map map)
	{
		UIButton button = btnPlay.GetComponent<UIButton>();
		button.enabled = false;
		
		UISprite bgSprite = bg.GetComponent<UISprite>();
		bgSprite.spriteName = "Bg_btn_invisible";
		
		
		image.spriteName = map.DisableImage;
		label.spriteName = map.DisableImageName;
		// The scale is set after MakePixelPerfect, so the 1.2 enlargement is what remains on the
		// label.
		label.MakePixelPerfect();
		
		label.transform.localScale = new Vector3(1.2f,1.2f,1f);
		
	}
	
	private void ActiveButton (Map map)
	{
		// The handler is attached to this component's own object, not to btnPlay. Removing it
		// first avoids a double handler when Start and UpdateInfo both run.
		UIEventListener.Get (gameObject).onClick -= HandlePlayMap;
		UIEventListener.Get (gameObject).onClick += HandlePlayMap;
	}
	
	private void HandlePlayMap (GameObject gameObject)
	{
		if(GoogleAnalytics.instance){
		    // The analytics screen log records the map "Operation" under the name "Math". Every
		    // other name passes through unchanged.
		    string mapname = mapName=="Operation"?"Math":mapName;
			GoogleAnalytics .instance.LogScreen(mapname);
		}
		
		print("fuck");
		SoundManager.PlaySound (KAudioClip.BUTTON, TypeSoundX.Sound, false);
		Model.chapterName = chapterName;
		Model.currentChapter = chapter;
		Model.currentMap = mapIndex;
		Model.MapName = mapName;
		Model.BestScore = bestScore;
		Model.isFirstTraining = true;
		LoadingBrainGui.UpdateBrainTypeChoose (Model.MapName);
		LoadingView.SetActive(true);
		HandlePlayTraining ();
		
		
	}
	
	
	private void HandlePlayTraining ()
	{
		// Reset runs after the map fields are written and before isTestingMode is set, so the
		// testing flag is set last whatever Reset clears.
		Model.Reset ();
		Model.isTestingMode = true;
		Application.LoadLevel("Main");
	}
	#endregion
}
