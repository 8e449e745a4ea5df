/*
 * Reads the "MechanicData" text asset, builds a MechanicConfig for each entry of its
 * "MechanicConfigs" array, and caches them in a static list that getAll fills lazily and the two
 * get overloads search.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class MechanicConfigControl
{
    public static List<MechanicConfig> lstData = new List<MechanicConfig>();
    public static bool isReload = false;
    public static string Path = "MechanicData";
    static void reloadCache()
    {
        lstData = new List<MechanicConfig>();
        TextAsset data = (TextAsset)Resources.Load(Path, typeof(TextAsset));

        if (data != null)
        {
            Hashtable jsonObject = (Hashtable)MiniJSON.jsonDecode(data.text);
            ArrayList items = jsonObject["MechanicConfigs"] as ArrayList;
            for (int i = 0; i < items.Count; i++)
            {
                Hashtable item = items[i] as Hashtable;
                MechanicConfig mechanicConfig = new MechanicConfig(item);
                lstData.Add(mechanicConfig);
            }
        }
    }

    public static List<MechanicConfig> getAll()
    {
        // An empty list counts as unloaded, so a missing asset means every call tries again;
        // setting isReload forces one rebuild.
        if (lstData.Count == 0 || isReload)
        {
            reloadCache();
            isReload = false;
        }
        return lstData;
    }

    public static MechanicConfig get(int id)
    {
        // First throws InvalidOperationException when no entry matches; with duplicate IDs the
        // earliest entry in the file wins.
        return getAll().Where(x => x.ID == id).First();
    }
    public static MechanicConfig get(string name)
    {
        return getAll().Where(x => x.Name == name).First();
    }
}
