/*
 * Pairs a mechanic ID with a level and converts it to and from a Hashtable; the ID is stored under
 * the key "Mechanic" in both directions, so round-trips stay consistent.
 */
using System;
using System.Collections;
public class Mechanic
{
    public Mechanic(int id = 0, int level = 0)
    {
        this.ID = id;
        this.Level = level;
    }

     public Mechanic(Hashtable item)
    {
        ID = Convert.ToInt32(item["Mechanic"]);
        Level = Convert.ToInt32(item["Level"]);
    }

    public int ID { get; set; }

    public int Level { get; set; }

    public Hashtable getHash()
    {
        Hashtable hash = new Hashtable() {
            {"Mechanic",this.ID},  
            {"Level",this.Level},
        };
        return hash;
    }

}
