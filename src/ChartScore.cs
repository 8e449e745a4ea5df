/*
 * Keeps one map's score history as a rolling list of the latest scores, together with the best
 * score seen. It converts to and from a Hashtable with the keys MapName, BestScore and Scores. The
 * Hashtable constructor reads the same three keys that getHash writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The last MAX_SCORE_SAVE scores of one map, oldest first, and the best score it has ever had.
/// </summary>
public class ChartScore
{
    public const int MAX_SCORE_SAVE = 30;

    public ChartScore(string mapName = "")
    {
        MapName = mapName;
        lstScore = new List<int>();
        BestScore = 0;
    }

    public ChartScore(Hashtable hash)
    {
        // A missing MapName or Scores key, or a Scores value that is not an ArrayList, throws
        // here.
        MapName = hash["MapName"].ToString();
        BestScore = Convert.ToInt32(hash["BestScore"]);
        lstScore = new List<int>();
        foreach (object score in hash["Scores"] as ArrayList)
        {
            lstScore.Add(Convert.ToInt32(score));
        }
    }

    public string MapName { get; set; }

    public List<int> lstScore { get; set; }

    public int BestScore { get; set; }

    public void addScore(int score)
    {
        lstScore.Add(score);
        // The 31st score drops the oldest one, so at most 30 are kept.
        if (lstScore.Count > MAX_SCORE_SAVE)
        {
            lstScore.RemoveAt(0);
        }
        // BestScore stays even after its score has dropped off the list.
        if (score > BestScore)
        {
            BestScore = score;
        }
    }

    /// <summary>
    /// Sums only the scores still kept, not all scores ever played.
    /// </summary>
    public int GetTotalScore()
    {
        int total = 0;
        foreach (int score in lstScore)
        {
            total += score;
        }
        return total;
    }

    public Hashtable getHash()
    {
        Hashtable hash = new Hashtable() {
            {"MapName",this.MapName},
            {"BestScore",this.BestScore},
            {"Scores",new ArrayList(this.lstScore)},
        };
        return hash;
    }
}
