/*
 * Drives one map button. UpdateInfo stores the chapter and map identity, shows the map's image
 * from MapControl, lights the earned stars and wires the click handler. A click copies the stored
 * identity into the static Model and loads the "Loading" scene, so UpdateInfo must run before the
 * button is pressed. UpdateNextMapUI reuses the same activation and swaps in the next-map
 * background.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonMapView : MonoBehaviour
{
	public Color colorActive;
	public TextAsset map;
	public UIButton btnPlay;
	public UISprite bg;
	public UILabel textRound;
	public UISprite uiLock;
	public List<UISprite> lstStar;
	private string chapterName = string.Empty;
	private int chapter;
	private string mapName = string.Empty;
	private int mapIndex;
	private int bestScore;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	#region update ui
	
	public void UpdateInfo ( string chapterName,
					 		int chapter,
							int mapIndex,
							string mapName,
							string starData)
	{
		this.chapterName = chapterName;
		this.chapter = chapter;
		this.mapName = mapName;
		this.mapIndex = mapIndex;
		
		Map map = MapControl.get(mapName);
		
		setImage(map.Image);
		// An empty starData skips the star update. Otherwise it must parse as an integer no larger
		// than lstStar's count, or int.Parse or the list index throws.
		if (starData != string.Empty)
			UpdateStar (int.Parse (starData));

		ActiveButton ();
	}

	public void setImage(string name){
		uiLock.spriteName = name;
	}
	
	
	
	public void UpdateNextMapUI ()
	{
		ActiveButton ();
		
		bg.spriteName = Texturekeys.BUTTON_MAP_NEXT;
		textRound.color = new Color(93,73,2);
		textRound.color = colorActive;
	}
	
	private void DeactiveButton ()
	{
		textRound.gameObject.SetActive (false);
		btnPlay.enabled = false;
	}
	
	private void ActiveButton ()
	{
		// Removing before adding keeps a single handler even when UpdateInfo and UpdateNextMapUI
		// both activate the button.
		UIEventListener.Get (btnPlay.gameObject).onClick -= HandlePlayMap;
		UIEventListener.Get (btnPlay.gameObject).onClick += HandlePlayMap;
		
		uiLock.gameObject.SetActive (true);
		textRound.gameObject.SetActive (false);
		btnPlay.enabled = true;
		
		bg.spriteName = Texturekeys.BUTTON_MAP_ACTIVE;
		// Shown numbers are one-based, so mapIndex 0 displays "1".
		textRound.text = (mapIndex + 1).ToString ();
	}
	
	private void HandlePlayMap (GameObject gameObject)
	{
		
		SoundManager.PlaySound (KAudioClip.BUTTON, TypeSoundX.Sound, false);
		Model.chapterName = chapterName;
		Model.currentChapter = chapter;
		Model.currentMap = mapIndex;
		Model.MapName = mapName;
		Model.BestScore = bestScore;
		LoadingBrainGui.UpdateBrainTypeChoose (Model.MapName);
		Application.LoadLevel("Loading");
		
	}
	
	
	private void UpdateStar (int star)
	{
		UISprite star_sprite;
		
		// Lights the first star entries in order. For example, star 2 sets lstStar[0] and
		// lstStar[1] and leaves the rest untouched.
		for (int i = 0; i < star; i++) {
			star_sprite = lstStar [i];
			star_sprite.spriteName = Texturekeys.STAR_ACTIVE;
		}
	}
	#endregion
	
}
