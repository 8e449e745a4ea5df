using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stars won on each map, one list a chapter with one entry a map, and the testing map's high
/// score, all kept in PlayerPrefs.
/// </summary>
public class StarMapInfo {
	public const string KEY_HIGHT_SCORE_TESTING = "HightScoreTestingMode";
	public const string KEY_STAR_CHAPTER = "StarChapter";

	private static StarMapInfo instance;
	private Dictionary<string, ArrayList> dicStarMap = new Dictionary<string, ArrayList>();

	public static StarMapInfo Instance {
		get {
			if (instance == null) {
				instance = new StarMapInfo();
			}
			return instance;
		}
	}

	public int LoadHightScoreTestingMode() {
		return PlayerPrefs.GetInt(KEY_HIGHT_SCORE_TESTING, 0);
	}

	public void SaveHightScoreTestingMode(int score) {
		PlayerPrefs.SetInt(KEY_HIGHT_SCORE_TESTING, score);
	}

	public void ClearAllDicStarMap() {
		dicStarMap.Clear();
	}

	public void LoadStarChapterBy(string chapterName) {
		ArrayList stars = PlayerPrefs.GetString(KEY_STAR_CHAPTER + chapterName).arrayListFromJson();
		if (stars != null) {
			dicStarMap[chapterName] = stars;
		}
	}

	public ArrayList GetStarChapterBy(string chapterName) {
		ArrayList stars;
		return dicStarMap.TryGetValue(chapterName, out stars) ? stars : null;
	}

	/// <summary>
	/// Keeps the map's stars only when they are more than it had.
	/// </summary>
	public void SaveStarMap(string chapterName, int mapIndex, int star) {
		LoadStarChapterBy(chapterName);
		ArrayList stars = GetStarChapterBy(chapterName) ?? new ArrayList();
		while (stars.Count <= mapIndex) {
			stars.Add(0);
		}
		if (star <= Convert.ToInt32(stars[mapIndex])) {
			return;
		}
		stars[mapIndex] = star;
		dicStarMap[chapterName] = stars;
		PlayerPrefs.SetString(KEY_STAR_CHAPTER + chapterName, MiniJSON.jsonEncode(stars));
	}
}
