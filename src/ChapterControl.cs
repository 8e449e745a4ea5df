/*
 * Reads the single "ChapterData" text asset, builds one Chapter for each entry of its "Chapters"
 * array, and caches them in a static list that getAll rebuilds on demand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChapterControl
{
    public static List<Chapter> lstChapter = new List<Chapter>();
    public static bool isReload = false;
    public static string PathChapter = "ChapterData";
    static void reloadCache()
    {
        lstChapter = new List<Chapter>();
        TextAsset data = (TextAsset)Resources.Load(PathChapter, typeof(TextAsset));

        // A missing asset leaves the list empty, and because getAll treats empty as not loaded, it
        // retries the load on every call.
        if (data != null)
        {
            Hashtable jsonObject = (Hashtable)MiniJSON.jsonDecode(data.text);
            ArrayList items = jsonObject["Chapters"] as ArrayList;
            for (int i = 0; i < items.Count; i++)
            {
                Hashtable item = items[i] as Hashtable;
                Chapter chapter = new Chapter(item);
                lstChapter.Add(chapter);
            }
        }
    }

    public static List<Chapter> getAll()
    {
        if (lstChapter.Count == 0 || isReload)
        {
            reloadCache();
            isReload = false;
        }
        return lstChapter;
    }
}
