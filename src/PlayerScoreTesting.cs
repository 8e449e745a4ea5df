/*
 * Holds one score record and converts it to and from a Hashtable. getHash writes CreateDate as
 * "yyyyMMdd" text, and the Hashtable constructor parses that text back by fixed character
 * positions.
 */
using System;
using System.Collections;

public class PlayerScoreTesting 
{
	public PlayerScoreTesting(int days, string mapName="", string chapterName = "", int score = 0)
	{
		Days = days;
		MapName =  mapName;
		ChapterName =  chapterName;
		Score =  score;
		CreateDate = DateTime.Now.Date;
	}
	public PlayerScoreTesting(Hashtable hash)
	{
		// ChapterName, MapName and CreateDate must be present, because ToString on a missing entry
		// throws. A missing Days or Score becomes 0 through Convert.ToInt32.
		Days = Convert.ToInt32(hash["Days"]);
		ChapterName = hash["ChapterName"].ToString();
		MapName = hash["MapName"].ToString();
		Score =  Convert.ToInt32(hash["Score"]);
		String dateInt = hash["CreateDate"].ToString();
		CreateDate = DateTime.Now.Date;
		// An empty date string keeps today's date. Otherwise characters 0–3 are the year, 4–5 the
		// month and 6–7 the day.
		if(dateInt.Length > 0)
		{
			CreateDate = new DateTime(Convert.ToInt32(dateInt.Substring(0,4)),Convert.ToInt32(dateInt.Substring(4,2)),Convert.ToInt32(dateInt.Substring(6,2)));
		}
	}
	public Int32 Days 
	{
		get;
		set;
	}
	public String MapName 
	{
		get;
		set;
	}
	public String ChapterName 
	{
		get;
		set;
	}
	public Int32 Score 
	{
		get;
		set;
	}
	public DateTime CreateDate
	{
		get;
		set;
	}
	
	public Hashtable getHash()
	{
		Hashtable hash = new Hashtable();		
		hash.Add("Days", Days);
		hash.Add("ChapterName", ChapterName);	
		hash.Add("MapName", MapName);
		hash.Add("Score", Score);
		hash.Add("CreateDate", CreateDate.ToString("yyyyMMdd"));
		return hash;
	}
}
