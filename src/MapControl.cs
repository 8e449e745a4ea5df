/*
 * Loads every text asset under Resources "Map/" into Map objects and caches them in a static list.
 * It also holds four parallel nine-entry string tables that Map reads by ImageIndex for its icon
 * and label sprite names.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MapControl
{
    public static Dictionary<string, Map> Maps = null;

    public static List<Map> lstData = new List<Map>();
    public static bool isReload = false;
    public static string PathMap = "Map/";

    /// <summary>
    /// The four arrays must keep the same order and length, since one ImageIndex selects the
    /// matching entry from each.
    /// </summary>
    public static string[] Images   = { "similarity_icon", "difference_icon",   "count_icon",
                                        "calculation_icon","operation_icon",     "comparision_icon",
                                        "roshambo_icon",   "memory_icon",        "puzzle_icon"      };
    public static string[] ImageNames   = { "similarity_txt", "difference_txt",    "count_txt",
                                            "calculation_txt","operation_txt",      "comparision_txt",
                                            "roshambo_txt",   "memory_txt",         "puzzle_txt" };

    /// <summary>
    /// Entries left empty have no disabled variant, so DisableImage and DisableImageName return an
    /// empty string for those indexes.
    /// </summary>
    public static string[] DisableImages = { string.Empty,string.Empty, "count_invi_icon", string.Empty, string.Empty, "comparision_invi_icon",
                                        string.Empty,   "memory_invi_icon",        "puzzle_invi_icon"      };

    public static string[] DisapearImageNames = { string.Empty, string.Empty, "count_txt_invisible", string.Empty, string.Empty, 
                                                  "comparision_txt_invisible", string.Empty,   "memory_txt_invisible",  "puzzle_txt_invisible" };

    static void reloadCache()
    {
        lstData = new List<Map>();
        foreach (var item in Resources.LoadAll(PathMap))
        {
            TextAsset data = item as TextAsset;
            if (data != null)
            {
                Hashtable jsonObject = (Hashtable)MiniJSON.jsonDecode(data.text);
                lstData.Add(new Map(jsonObject));
            }
        }
    }

    public static List<Map> getAll()
    {
        // An empty result counts as not loaded and triggers a reload on the next call; isReload is
        // cleared only after reloadCache returns.
        if (lstData.Count == 0 || isReload)
        {
            reloadCache();
            isReload = false;
        }
        return lstData;
    }

    public static Map get(string name)
    {
        // First throws when no map has this name; among duplicates the first one loaded wins.
        return getAll().Where(x => x.Name == name).First();
    }

    public static string[] getImageArray()
    {
        return Images;
    }
    public static string getImage(int index)
    {
        return Images[index];
    }
}
