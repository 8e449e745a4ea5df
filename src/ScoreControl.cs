/*
 * Keeps scores in PlayerPrefs as MiniJSON text under three keys: per-map daily scores under
 * "Score", per-map chart scores under "ChartScore", and daily testing-mode scores under
 * "ScoreTesting". Each store is a static list that its getAll method loads when the list is empty.
 * The list is changed in memory and then written back whole. PlayerScore converts to and from the
 * Hashtable form, with dates stored as yyyyMMdd text. CalcGetBestScoreToday drops the oldest
 * testing day once MAX_DAYS_SCORE days are stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


public class PlayerScore
{
    /// <summary>
    /// With the defaults, MapName is "", which save rejects. CreateDate is today with no time part,
    /// so records made on the same day compare equal.
    /// </summary>
    public PlayerScore(string mapName ="", string chapterName ="", int score = 0)
    {
        this.MapName = mapName;
        this.ChapterName = chapterName;
        this.Score = score;

        this.CreateDate = System.DateTime.Now.Date;
    }

    /// <summary>
    /// A missing key makes ToString throw on null, and reloadCache catches that. An empty date
    /// falls back to today, and a non-empty value shorter than eight characters throws from
    /// Substring.
    /// </summary>
    public PlayerScore(Hashtable hash)
    {
        this.ChapterName = hash["ChapterName"].ToString();
        this.MapName = hash["MapName"].ToString();
        this.Score = System.Convert.ToInt32(hash["Score"]);
        string dateValue = hash["CreateDate"].ToString();
        this.CreateDate = System.DateTime.Now.Date;
        if (dateValue.Length > 0)
        {
            //20130923
            this.CreateDate = new System.DateTime(System.Convert.ToInt32(dateValue.Substring(0, 4)),//yyyy
               System.Convert.ToInt32(dateValue.Substring(4, 2)),//MM
               System.Convert.ToInt32(dateValue.Substring(6, 2)));//dd
        }       
    }
    public string MapName { get; set; }
    public string ChapterName { get; set; }
    public int Score { get; set; }
    public System.DateTime CreateDate { get; set; }
    /// <summary>
    /// These keys must match the ones the Hashtable constructor reads.
    /// </summary>
    public Hashtable getHash()
    {
        Hashtable hash = new Hashtable();
        hash.Add("ChapterName", this.ChapterName);
        hash.Add("MapName", this.MapName);
        hash.Add("Score", this.Score);
        hash.Add("CreateDate", this.CreateDate.ToString("yyyyMMdd"));
        return hash;
    }
}

public class ScoreControl : MonoBehaviour {
    /// <summary>
    /// An empty lstCache counts as not loaded, so getAll reads PlayerPrefs again on every call
    /// while it stays empty.
    /// </summary>
    public static List<PlayerScore> lstCache = new List<PlayerScore>();
    public static List<ChartScore> lstChartScores = new List<ChartScore>();

    //Testing
    public static List<PlayerScoreTesting> lstCacheTesting = new List<PlayerScoreTesting>();
    /// <summary>
    /// When 10 testing days are stored and today has none, CalcGetBestScoreToday drops the oldest
    /// one.
    /// </summary>
    public static int MAX_DAYS_SCORE = 10;

    #region Map Score
    public static bool reloadCache()
    {
        try
        {
            // If decoding gives no dictionary, the indexer throws before lstCache is touched, so
            // the old list stays. If the Data array is missing, lstCache is already replaced when
            // arrList.Count throws, so it ends up empty. Both cases return false.
            string jsonString = PlayerPrefs.GetString("Score");
            IDictionary dict = MiniJSON.jsonDecode(jsonString) as IDictionary;
            ArrayList arrList = dict["Data"] as ArrayList;
            lstCache = new List<PlayerScore>();
            
            for (int i = 0; i < arrList.Count; i++)
            {
                lstCache.Add(new PlayerScore(arrList[i] as Hashtable));
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static bool saveCache()
    {
        try
        {
            // An empty cache writes nothing, so clearing lstCache does not clear the stored
            // scores.
            if (lstCache.Count > 0)
            {
                Hashtable hashProject = new Hashtable();
                List<Hashtable> lstHash = new List<Hashtable>();
                foreach (PlayerScore item in lstCache)
                {
                    lstHash.Add(item.getHash());
                }
                // The stored shape is { "Data": [ ... ] }, which is what reloadCache reads back.
                hashProject.Add("Data", lstHash.ToArray());
                string jsonString = MiniJSON.jsonEncode(hashProject);
                PlayerPrefs.SetString("Score", jsonString);
            }            
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Danh sách điểm
    /// </summary>
    /// <returns></returns>
    public static List<PlayerScore> getAll()
    {
        if (lstCache.Count == 0)
        {
            reloadCache();
        }            
        return lstCache;
    }

    /// <summary>
    /// Lấy điểm cao nhất
    /// </summary>
    /// <returns></returns>
    public static PlayerScore getBest(string mapName, string chapterName)
    {
        try
        {
            // First throws when nothing matches, and the catch turns that into an empty
            // PlayerScore with Score 0.
            PlayerScore item = getAll().Where(x => x.ChapterName == chapterName && x.MapName == mapName).OrderByDescending(x => x.Score).First();
            return item;
        }
        catch
        {
            return new PlayerScore();
        }
    }

    /// <summary>
    /// Lưu lại điểm
    /// </summary>
    /// <returns></returns>
    public static bool save(PlayerScore item)
    {
        try
        {
            // Records are matched by map, chapter and day. A higher score overwrites the day's
            // best in place. Otherwise, including a lower or equal score, the item is appended.
            // Example: with a best of 5, saving 3 adds a second record, and getBest still returns
            // 5.
            if (item.MapName.Length > 0)
            {
                PlayerScore bestScore = getAll().Where(x => x.ChapterName == item.ChapterName && x.MapName == item.MapName && x.CreateDate == item.CreateDate).OrderByDescending(x => x.Score).FirstOrDefault();
                if (bestScore != null && item.Score > bestScore.Score)
                {
                    bestScore.Score = item.Score;
                }
                else
                {
                    lstCache.Add(item);
                }
                saveCache();
                return true;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }


    /// <summary>
    /// Thêm điểm vào chart score của map và lưu lại
    /// </summary>
    public static void SaveChartScore(int score, string mapName)
    {
        // GetChartScore adds an entry for an unknown map, so the score always has an entry to go
        // into.
        ChartScore chartScore = GetChartScore(mapName);
        chartScore.addScore(score);
        SaveCacheChartScore();
    }


    /// <summary>
    /// Lấy danh sách score của map
    /// </summary>
    /// <returns></returns>
    public static ChartScore GetChartScore(string mapName)
    {
        // Exact name match with the first entry winning, among the stored entries. An unknown map
        // gets a new entry appended, so the result is never null.
        ChartScore item = null;
        foreach (ChartScore chartScore in getAllChartScore())
        {
            if (chartScore.MapName.Equals(mapName))
            {
                item = chartScore;
                break;
            }
        }
        if (item == null)
        {
            item = new ChartScore(mapName);
            lstChartScores.Add(item);
        }
        return item;
    }


    /// <summary>
    /// Lưu lại điểm sau khi hoàn thành màn chơi
    /// </summary>
    /// <returns></returns>
    public static void SaveCacheChartScore()
    {
        // getAllChartScore first loads stored entries when the list is empty, so saving writes
        // them back along with any new one.
        if (getAllChartScore().Count > 0)
        {
            Hashtable hashProject = new Hashtable();
            List<Hashtable> lstHash = new List<Hashtable>();
            foreach (ChartScore item in lstChartScores)
            {
                lstHash.Add(item.getHash());
            }
            hashProject.Add("ChartData", lstHash.ToArray());
            string jsonString = MiniJSON.jsonEncode(hashProject);
            PlayerPrefs.SetString("ChartScore", jsonString);
        }
    }


    /// <summary>
    /// Load lại dữ liệu của Chart score
    /// </summary>
    /// <returns></returns>
    public static void LoadCacheChartScore()
    {
        // Without the key, lstChartScores stays as it was. There is no try/catch here, so
        // malformed stored text throws out to the caller.
        if (PlayerPrefs.HasKey("ChartScore") == false)
            return;

        string jsonString = PlayerPrefs.GetString("ChartScore");
        IDictionary dict = MiniJSON.jsonDecode(jsonString) as IDictionary;
        ArrayList arrList = dict["ChartData"] as ArrayList;
        lstChartScores = new List<ChartScore>();

        for (int i = 0; i < arrList.Count; i++)
        {
            lstChartScores.Add(new ChartScore(arrList[i] as Hashtable));
        }
    }


    public static int getBestChartScore(string mapName)
    {
        // For an unknown map, this creates and keeps an empty entry before reading BestScore.
        ChartScore chartScore = GetChartScore(mapName);
        return chartScore.BestScore;
    }

    /// <summary>
    /// Danh sách điểm
    /// </summary>
    /// <returns></returns>
    public static List<ChartScore> getAllChartScore()
    {
        if (lstChartScores.Count == 0)
        {
            LoadCacheChartScore();
        }
        return lstChartScores;
    }
   #endregion


    #region Testing Map Code
    /// Reload Cache Score Testing Mode
    public static bool reloadCacheTestingMode()
    {
        try
        {
            string jsonString = PlayerPrefs.GetString("ScoreTesting");
            IDictionary dict = MiniJSON.jsonDecode(jsonString) as IDictionary;
            ArrayList arrList = dict["Data"] as ArrayList;
            lstCacheTesting = new List<PlayerScoreTesting>();

            for (int i = 0; i < arrList.Count; i++)
            {
                lstCacheTesting.Add(new PlayerScoreTesting(arrList[i] as Hashtable));
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

    
    public static void reloadCacheTestingScore()
    {
        // The stored best for today is used only when a testing record dated today exists.
        // Otherwise both the stored value and Model.BestScoreToday are set to 0.
        if (PlayerPrefs.HasKey("BestScoreToday"))
        {
            PlayerScoreTesting cScoreToday = GetPlayerScoreTestingToday();
            if(cScoreToday == null)
            {
                Model.BestScoreToday = 0;
                PlayerPrefs.SetInt("BestScoreToday", 0);
            }
            else Model.BestScoreToday = PlayerPrefs.GetInt("BestScoreToday");
        }
        else Model.BestScoreToday = 0;
        Model.BestScore = StarMapInfo.Instance.LoadHightScoreTestingMode();
    }


    /// <summary>
    /// Lấy danh sách score Testing
    /// </summary>
    /// <returns></returns>
    public static List<PlayerScoreTesting> getAllScoreTesting()
    {
        if (lstCacheTesting.Count == 0)
        {
            reloadCacheTestingMode();
        }
        return lstCacheTesting;
    }
    
    /// Lưu điểm cao nhất của ngày hôm đó
    public static bool saveScoreTestingBestToday(PlayerScoreTesting item)
    {
        // Matching is by day text, and the day's score is replaced by item.Score even when that is
        // lower.
        PlayerScoreTesting bestScore = getAllScoreTesting().Where(x => x.CreateDate.ToString("yyyyMMdd") == item.CreateDate.ToString("yyyyMMdd")).FirstOrDefault();
        if (bestScore != null)
        {
            bestScore.Score = item.Score;
        }
        else
        {
            lstCacheTesting.Add(item);
        }
        saveCacheTesting();
        return true;
    }
    
    /// <summary>
    /// Lưu lại điểm
    /// </summary>
    /// <returns></returns>
    public static bool saveCacheTesting()
    {
        // As with saveCache, an empty list writes nothing.
        if (getAllScoreTesting().Count > 0)
        {
            Hashtable hashProject = new Hashtable();
            List<Hashtable> lstHash = new List<Hashtable>();
            foreach (PlayerScoreTesting item in lstCacheTesting)
            {
                lstHash.Add(item.getHash());
            }
            hashProject.Add("Data", lstHash.ToArray());
            string jsonString = MiniJSON.jsonEncode(hashProject);
            PlayerPrefs.SetString("ScoreTesting", jsonString);
        }
        return true;
    }
    
    /// <summary>
    /// Lấy điểm cao nhất hôm nay
    /// </summary>
    /// <returns></returns>
    public static PlayerScoreTesting CalcGetBestScoreToday()
    {
        System.DateTime CreateDate = System.DateTime.Now.Date;
        PlayerScoreTesting item = null;
        // count is read before any trimming, and the new item is not added to lstCacheTesting
        // here. Example: with 3 stored days and none today, newIndex is 4. With 10 stored, the
        // oldest is dropped and newIndex is 10.
        int count = getAllScoreTesting().Count;
        item = getAllScoreTesting().Where(x => x.CreateDate.ToString("yyyyMMdd") == CreateDate.ToString("yyyyMMdd")).FirstOrDefault();
        if (item == null)
        {
            int newIndex = count + 1;
            if(count >= MAX_DAYS_SCORE)
            {
                CalcAndRemoveFirstDay();        
                newIndex = count;
            }
            item = new PlayerScoreTesting(newIndex);
        }
        return item;
    }
    
    private static PlayerScoreTesting GetPlayerScoreTestingToday()
    {
        PlayerScoreTesting cDiemToday = null;
        System.DateTime NowDate = System.DateTime.Now.Date;
        cDiemToday = getAllScoreTesting().Where(x => x.CreateDate.ToString("yyyyMMdd") == NowDate.ToString("yyyyMMdd")).FirstOrDefault();
        return cDiemToday;
    }
    
    /// time of lstCacheTesting max = MAX_DAYS_SCORE, so xoa ngay dau tien
    // va tru di khoang cach ngay
    private static void CalcAndRemoveFirstDay()
    {
        // Every entry's Days drops by 1, and the entry that had Days 1 is removed, so days 2 to 10
        // become 1 to 9. Nothing is written to PlayerPrefs here.
        if(lstCacheTesting.Count > 0)
        {
            PlayerScoreTesting cFirstDay = null;
            foreach (PlayerScoreTesting cScoreToDay in lstCacheTesting)
            {
                // Xu li xoa ngay dau tien
                if(cScoreToDay.Days == 1)
                {
                    cFirstDay = cScoreToDay;
                }
                // Tru di khoang cach ngay
                cScoreToDay.Days -= 1;
            }
            // remove first
            if(cFirstDay != null)
            {
                lstCacheTesting.Remove(cFirstDay);
            }
        }
    }
    #endregion

}
