/*
 * Builds a chapter from a decoded JSON object by resolving each listed map name to a text asset
 * under Resources "Map/". getHash writes it back under the same keys, with asset names in place of
 * the assets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Chapter
{
    public static string FolderPath = "Map/";
    public Chapter(string name = "")
    {
        this.Name = name;
        this.Maps = new List<TextAsset>();
    }

    public Chapter(Hashtable item)
    {
        Name = item["Name"].ToString();
        Maps = new List<TextAsset>();

        var maps = item["Maps"] as ArrayList;
        for (int i = 0; i < maps.Count; i++)
        {
            string str = FolderPath + maps[i];
            TextAsset tmp = (TextAsset)Resources.Load(str, typeof(TextAsset));
            // Names with no matching asset are dropped without notice, so Maps may be shorter than
            // the JSON list and a later getHash will not restore them.
            if (tmp != null)
            {
                Maps.Add(tmp);
            }
        }
    }

    public string Name
    {
        get;
        set;
    }

    public List<TextAsset> Maps
    {
        get;
        set;
    }

    public Hashtable getHash()
    {
        Hashtable hash = new Hashtable() {
            {"Name",this.Name},
        };

        var arrayMaps = new ArrayList();
        for (int i = 0; i < Maps.Count; i++)
        {
            if(Maps[i]!=null)
                arrayMaps.Add(Maps[i].name);
        }

        hash.Add("Maps", arrayMaps);

        return hash;
    }

}
