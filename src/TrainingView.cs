/*
 * Builds the training map screen. Awake loads star data, then creates a container per chapter with
 * ButtonTrainingView buttons and one slider bullet per chapter. Each button is given the loading
 * and training view objects. Start highlights the bullet for currentChapter, which is the last
 * chapter with any map, and springs the scroll view there. Centering finishes move the highlight
 * through lastBulletChapter, so bullets must be created in Awake before Start looks them up by
 * name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;


public class TrainingView : MonoBehaviour {

	public UIButton btnBackToMenu;
	public GameObject refabMap;
	public GameObject parent;
	public GameObject Slider;
	public GameObject refabDot;
	public UICenterOnChild GridContainer;
	public UIScrollView uiSV;
	public GameObject gLoadingView;
	public GameObject gTrainingView;
	
	private int currentChapter=0;
	private float top = 470;
	private float left = -352;
	private float distanceX = 350;
	private float distanceY = 450;
	private string lastBulletChapter = "1";
	
	void Awake()
	{
		// Unlike the early return in TrainingMapView, this one leaves the component enabled, so
		// Start still runs after the level load is requested.
		if (!Model.IsLoader)
		{
			Application.LoadLevel("MenuGame");
			return ;
		}

		SoundManager.ClearAllSound();
		// Bắt đầu khởi tạo UI
		// 1. Nạp giữ liệu từ StarMapInfo
		LoadAllStarMap ();
		// 2. Sắp xếp thành Map hoán chỉnh
		ArrangerMap ();
		// Removing the handler before adding it keeps a single subscription.
		GridContainer.onFinished -= this.OnHandleDrag;
		GridContainer.onFinished += this.OnHandleDrag;

		SoundManager.PlayBGSound(KAudioClip.BACKGROUND);
	}
	
	// Use this for initialization
	void Start () {
		UpdatePosCurrentChapter ();
		
		if (btnBackToMenu!=null)
		{
			UIEventListener.Get(btnBackToMenu.gameObject).onClick-=this.HandleBackMainMenu;
			UIEventListener.Get(btnBackToMenu.gameObject).onClick+=this.HandleBackMainMenu;
		}

	}
	
	void HandleBackMainMenu (GameObject go)
	{
		SoundManager.PlaySound(KAudioClip.BUTTON, TypeSoundX.Sound, false);
		Application.LoadLevel("MenuGame");
	}
	
	
	// Nạp dữ liệu từ StarMapInfo
	void LoadAllStarMap()
	{
		StarMapInfo.Instance.ClearAllDicStarMap ();
		List<Chapter> lstChapters = ChapterControl.getAll ();
		foreach (Chapter cc in lstChapters) {
			StarMapInfo.Instance.LoadStarChapterBy(cc.Name);
		}
	}
	
	// update Position cho từng MapItem
	void UpdatePosFor(GameObject go, int mapIndex)
	{
		// Three columns per row. For example, mapIndex 4 gives x = -352 + 350 = -2 and y = 470 -
		// 450 = 20.
		int x1 = mapIndex % 3;
		int y1 = mapIndex / 3;
		
		
		float x = left + distanceX * x1;
		float y = top - distanceY * y1;
		go.transform.localPosition = new Vector3(x,y,1);
	}
	
	void ArrangerMap()
	{
		List<Chapter> lstChapters = ChapterControl.getAll ();
		int iChapter = 0;
		foreach (Chapter co in lstChapters) {
			GameObject chapterObj = new GameObject("Chapter"+co.Name);
			chapterObj.transform.parent = parent.transform;
			chapterObj.transform.localScale = Vector3.one;
			CreateLevelBullet(iChapter, lstChapters.Count);
			int i = 0;
			
			foreach (UnityEngine.TextAsset map in co.Maps) {
				GameObject objMap = Instantiate(refabMap, new Vector3 (0, 0, 0), refabMap.transform.rotation) as GameObject;
				objMap.name = "Map "+(i+1);
				ButtonTrainingView item = objMap.GetComponent<ButtonTrainingView>();
				item.transform.parent = chapterObj.transform;
				item.transform.localScale = refabMap.transform.localScale;
				// No star data is passed here; each button only gets the chapter and map identity.
				item.UpdateInfo (co.Name, iChapter, i,map.name);
				item.TrainingView=this.gTrainingView;
				item.LoadingView=this.gLoadingView;
				// This is updated per map, so it ends at the last chapter that has at least one
				// map.
				currentChapter=iChapter;
				UpdatePosFor (objMap, i);
				i++;
			}
			
			iChapter++;
		}
	}
	
	
	
	string getStarDataBy(string chapterName,int mapIndex)
	{
		// Gives the entry at mapIndex as a string, or empty when data is missing or mapIndex is at
		// or past Count.
		ArrayList star = StarMapInfo.Instance.GetStarChapterBy (chapterName);
		if (star == null || star.Count <= 0)
			return string.Empty;
		
		if (mapIndex >=  star.Count)
		{
			return string.Empty;
		}
		else
		{
			string result = star[mapIndex].ToString();
			return result;
		}
	}
	void CreateLevelBullet(int chapterIndex, int chapterSize)
	{
		int Index = chapterIndex ;
		
		GameObject bullet = Instantiate (refabDot) as GameObject;
		bullet.transform.parent = Slider.transform;
		bullet.transform.localScale = new Vector3(1, 1, 1);
		// Integer division applies. With 4 chapters, 4/2*25 = 50, so index 0 is at -50 and index 3
		// is at 100.
		bullet.transform.localPosition = new Vector3 (Index * 50  - chapterSize/2*25, 0, 0);
		bullet.name = "ChapterBullet_" + (chapterIndex + 1);
		
		if (Index == 0) {
			setBullet (bullet, true);
		}
	}
	
	private void OnHandleDrag () {
		string name =GridContainer.centeredObject.name;
		
		if (name.Contains ("_")) {
			// Uses the text after the first underscore, such as "3" from "X_3", as the 1-based
			// bullet number.
			string[] sParse = name.Split(new char [1]{'_'},StringSplitOptions.RemoveEmptyEntries);
			if (sParse.Length > 1)
			{
				// Tìm và turn off chấm current 
				Transform LastBullet = Slider.transform.FindChild("ChapterBullet_" + lastBulletChapter);
				// If either bullet is missing, it returns before changing any sprite or
				// lastBulletChapter.
				if (LastBullet == null)
					return ;
				Transform CurrentBullet = Slider.transform.FindChild("ChapterBullet_" + sParse[1]);
				if (CurrentBullet == null)
					return ;
				GameObject Last = LastBullet.gameObject;
				setBullet (Last);			
				lastBulletChapter = sParse[1];
				
				GameObject Current=CurrentBullet.gameObject;
				setBullet (Current, true);		
			}
		}
	}
	
	
	void setBullet(GameObject bullet, bool active = false)
	{
		UISprite image = bullet.transform.GetComponent<UISprite>  ();
		if (active) {
			image.spriteName = "bullet_acctive";
		} else {
			image.spriteName = "bullet";
		}
	}
	
	void UpdatePosCurrentChapter()
	{
		hideAllBulletChapter ();
		
		// The lookup expects this bullet to exist, since its result is dereferenced directly.
		GameObject Current = Slider.transform.FindChild("ChapterBullet_" + (currentChapter + 1)).gameObject;
		setBullet (Current, true);	
		lastBulletChapter = (currentChapter + 1).ToString();
		
		
		float chapterWidth = 1080f;
		// The scroll target is 1080 units per chapter. For example, chapter index 1 gives x =
		// -1080.
		float X1 = -chapterWidth*currentChapter; // For multiple chapter
		float Y1 = 0;
		
		SpringPanel.Begin(uiSV.gameObject, new Vector3(X1,Y1,0), 8);
		
	}
	
	void hideAllBulletChapter()
	{
		List<Chapter> lstChapters = ChapterControl.getAll ();
		
		for (int i = 0; i < lstChapters.Count; i++) 
		{
			// Bullets are named 1-based, so i + 1 matches the names from CreateLevelBullet.
			Transform anchorPrev= Slider.transform.FindChild("ChapterBullet_" + (i+1));
			if (anchorPrev == null)
				continue;
			GameObject prevChapter =anchorPrev.gameObject;
			if (prevChapter != null) {
				setBullet (prevChapter);
			}
		}
	}
}
