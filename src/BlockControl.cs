/*
 * Loads every text asset under the Resources "Block/" folder, decodes each one as a JSON object
 * into a Block, and caches the list in static state that getAll and get share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class BlockControl
{
    public static Dictionary<string, Block> Blocks = null;
    public static List<Block> lstData = new List<Block>();
    public static bool isReload = false;
    public static string PathBlock = "Block/";
    static void reloadCache()
    {
        lstData = new List<Block>();
        foreach (var item in Resources.LoadAll(PathBlock))
        {
            TextAsset data = item as TextAsset;
            if (data != null)
            {
                Hashtable jsonObject = (Hashtable)MiniJSON.jsonDecode(data.text);
                lstData.Add(new Block(jsonObject));
            }
        }
    }

    public static List<Block> getAll()
    {
        // An empty list counts as not loaded, so a folder with no blocks is rescanned on every
        // call; setting isReload forces one rebuild.
        if (lstData.Count == 0 || isReload)
        {
            reloadCache();
            isReload = false;
        }
        return lstData;
    }

    public static Block get(string name)
    {
        // First throws when no name matches; with duplicate names the earliest loaded wins.
        return getAll().Where(x=>x.Name == name).First();
    }
}
