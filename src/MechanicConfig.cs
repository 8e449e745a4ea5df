/*
 * Holds one mechanic's settings (a name, a level and several timing values) and maps them to and
 * from a Hashtable under keys matching the property names. Clone gives callers an independent
 * copy, and aLevel expands Level into the labels 1 to Level.
 */
using System;
using System.Collections;
public class MechanicConfig
{
    public MechanicConfig(int id = 0, string name = "", int level = 0, int time = 0, int lostTime = 0, int minTime = 0, int tAmazing =0, int tExcellent = 0, int tGood = 0)
    {
        ID = id;
        Level = level;
        Name = name;
        Time = time;
        LostTime = lostTime;
        MinTime = minTime;
        TimeAmazing = tAmazing;
        TimeExcellent = tExcellent;
        TimeGood = tGood;
    }

    public MechanicConfig(Hashtable item)
    {
        // Each key must be present; a missing numeric key becomes 0 through Convert.ToInt32, while
        // a missing Name makes ToString throw.
        ID = Convert.ToInt32(item["ID"]);
        Name = item["Name"].ToString();
        Level = Convert.ToInt32(item["Level"]);
        Time = Convert.ToInt32(item["Time"]);
        LostTime = Convert.ToInt32(item["LostTime"]);
		MinTime = Convert.ToInt32 (item ["MinTime"]);
        TimeAmazing = Convert.ToInt32(item["TimeAmazing"]);
        TimeExcellent = Convert.ToInt32(item["TimeExcellent"]);
        TimeGood = Convert.ToInt32(item["TimeGood"]);
      }

    public int ID { get; set; }
    public string Name { get; set; }
    public int Level { get; set; }
    public int Time { get; set; }
    public int LostTime { get; set; }
	public int MinTime { get; set; }
    public int TimeAmazing { get; set; }
    public int TimeExcellent { get; set; }
    public int TimeGood { get; set; }

    public string[] aLevel
    {
        get
        {
            // Builds one-based labels; for example, Level 3 gives "1","2","3". Level 0 gives an
            // empty array, and a negative Level makes this allocation throw OverflowException.
            string[] a = new string[Level];
            for (int i = 0; i < Level; i++)
            {
                a[i] = (i+1).ToString();
            }
            return a;
        }
    }
    public Hashtable getHash()
    {
        Hashtable hash = new Hashtable() {
            {"ID",this.ID}, 
            {"Name",this.Name}, 
            {"Level",this.Level},  
            {"Time",this.Time},
            {"LostTime",this.LostTime}, 
			{"MinTime",this.MinTime}, 
            {"TimeAmazing",this.TimeAmazing},
            {"TimeExcellent",this.TimeExcellent},
            {"TimeGood",this.TimeGood},
        };
        return hash;
    }

    internal MechanicConfig Clone()
    {
        // Passes every field through the full constructor, so edits to the copy do not reach this
        // instance, such as one cached by MechanicConfigControl.
        return new MechanicConfig(ID, Name, Level, Time, LostTime,MinTime, TimeAmazing, TimeExcellent, TimeGood);
    }
}
