/*
 * Builds the chapter map screen. Awake loads star data for every chapter, then creates a container
 * per chapter holding one map button per map, plus one bullet dot per chapter on the slider. Start
 * marks the bullet of currentChapter, which ArrangerMap leaves at the index of the last chapter
 * that has any map, and springs the scroll view to that chapter. Start needs the bullets that
 * Awake created, because it finds them by name. After each centering finish, OnHandleDrag moves
 * the highlight using lastBulletChapter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;


public class TrainingMapView : MonoBehaviour {

	public UIButton btnBackToMenu;
	public GameObject refabMap;
	public GameObject parent;
	public GameObject Slider;
	public GameObject refabDot;
	public UICenterOnChild GridContainer;
	public UIScrollView uiSV;

	private int currentChapter=0;
	private float top = 630;
	private float left = -352;
	private float distanceX = 350;
	private float distanceY = 470;
	private string lastBulletChapter = "1";

	/// <summary>
	/// On the return path the component is disabled, so the bullet lookup in Start is never
	/// reached.
	/// </summary>
	void Awake()
	{
		// Without loaded data the scene goes back to the menu, nothing is built and Start is skipped.
		if (!Model.IsLoader)
		{
			Application.LoadLevel("MenuGame");
			enabled = false;
			return ;
		}

		SoundManager.ClearAllSound();
		// Bắt đầu khởi tạo UI
		// 1. Nạp giữ liệu từ StarMapInfo
		LoadAllStarMap ();
		// 2. Sắp xếp thành Map hoán chỉnh
			ArrangerMap ();
		// Removing the handler before adding it keeps it subscribed only once.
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
		// Lays maps out in three columns. For example, mapIndex 4 gives column 1 and row 1, so x =
		// -352 + 350 = -2 and y = 630 - 470 = 160.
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
				string starData=string.Empty;

			foreach (UnityEngine.TextAsset map in co.Maps) {
				GameObject objMap = Instantiate(refabMap, new Vector3 (0, 0, 0), refabMap.transform.rotation) as GameObject;
				objMap.name = "Map "+(i+1);
				// Star data is read by map position, so it only lines up if the star list follows
				// the same order as co.Maps.
				starData = getStarDataBy(co.Name, i);
					ButtonMapView item = objMap.GetComponent<ButtonMapView>();
					item.transform.parent = chapterObj.transform;
					item.transform.localScale = refabMap.transform.localScale;
					item.UpdateInfo (co.Name, iChapter, i,map.name, starData);
					item.UpdateNextMapUI ();
				// This is set inside the map loop, so chapters without maps never update it.
				currentChapter=iChapter;
				UpdatePosFor (objMap, i);
				i++;
			}

			iChapter++;
		}
	}



	string getStarDataBy(string chapterName,int mapIndex)
	{
		// Returns the entry at mapIndex as a string, or empty when the chapter has no data or the
		// index is past the end. With three entries, mapIndex 3 gives empty.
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
		// The offset uses integer division. With 5 chapters, 5/2*25 = 50, so bullet index 3 sits
		// at 150 - 50 = 100.
		bullet.transform.localPosition = new Vector3 (Index * 50  - chapterSize/2*25, 0, 0);
		// Names are 1-based, which is the form that OnHandleDrag, hideAllBulletChapter and
		// UpdatePosCurrentChapter look up.
		bullet.name = "ChapterBullet_" + (chapterIndex + 1);

		if (Index == 0) {
			setBullet (bullet, true);
		}
	}

	private void OnHandleDrag () {
		// A name such as "X_2" splits into "X" and "2", and "2" selects ChapterBullet_2.
		string name =GridContainer.centeredObject.name;

		if (name.Contains ("_")) {
			string[] sParse = name.Split(new char [1]{'_'},StringSplitOptions.RemoveEmptyEntries);
			if (sParse.Length > 1)
			{
				// Tìm và turn off chấm current 
				Transform LastBullet = Slider.transform.FindChild("ChapterBullet_" + lastBulletChapter);
				// Both bullets are found before anything changes, so a missing one leaves the
				// highlight as it was.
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

		// The bullet named after currentChapter must exist, because .gameObject is read without a
		// null check.
		GameObject Current = Slider.transform.FindChild("ChapterBullet_" + (currentChapter + 1)).gameObject;
		setBullet (Current, true);	
		lastBulletChapter = (currentChapter + 1).ToString();


		float chapterWidth = 1080f;
		// Each chapter is taken as 1080 units wide. For example, currentChapter 2 moves the panel
		// to x = -2160.
		float X1 = -chapterWidth*currentChapter; // For multiple chapter
		float Y1 = 0;
		
		SpringPanel.Begin(uiSV.gameObject, new Vector3(X1,Y1,0), 8);
				
	}

	void hideAllBulletChapter()
	{
		List<Chapter> lstChapters = ChapterControl.getAll ();

		for (int i = 0; i < lstChapters.Count; i++) 
		{
			// Resets every bullet from 1 to the chapter count to the plain sprite, skipping any
			// that are not found.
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
