/*
 * Holds one map record with a time, three star values, an image index and a list of block text
 * assets, and converts it to and from the Hashtable shape MiniJSON uses. Block names in the JSON
 * are resolved against Resources "Block/", and getHash writes them back as asset names under the
 * same keys that the Hashtable constructor reads. The image properties look up parallel arrays in
 * MapControl by ImageIndex.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Map
{
    public static string FolderPath = "Block/";

    public Map(string name = "", int time = 1, int star1 = 0, int star2 = 0, int star3 = 0)
    {
        Name = name;
        Time = time;
        Star1 = star1;
        Star2 = star2;
        Star3 = star3;
        Blocks = new List<TextAsset>();
        this.isReview = false;
        ImageIndex = 0;
    }

    public Map(Hashtable item)
    {
        // A missing Name makes ToString throw, while Convert.ToInt32 and Convert.ToBoolean turn a
        // missing (null) value into 0 or false without error.
        Name = item["Name"].ToString();
        Time = Convert.ToInt32(item["Time"]);
        Star1 = Convert.ToInt32(item["Star1"]);
        Star2 = Convert.ToInt32(item["Star2"]);
        Star3 = Convert.ToInt32(item["Star3"]);
        isReview = Convert.ToBoolean(item["isReview"]);
        ImageIndex = Convert.ToInt32(item["ImageIndex"]);
        Blocks = new List<TextAsset>();

        var blocks = item["Blocks"] as ArrayList;
        for (int i = 0; i < blocks.Count; i++)
        {
            string str = FolderPath + blocks[i];
            TextAsset tmp = (TextAsset)Resources.Load(str, typeof(TextAsset));
            // Unfound block names are skipped here, so they are lost on the next getHash.
            if (tmp != null)
                Blocks.Add(tmp);
        }
    }

    public string Name
    {
        get;
        set;
    }

    public int Time
    {
        get;
        set;
    }

    public int Star1
    {
        get;
        set;
    }

    public int Star2
    {
        get;
        set;
    }
    public int Star3
    {
        get;
        set;
    }
    public List<TextAsset> Blocks
    {
        get;
        set;
    }

    public bool isReview { get; set; }

    public int ImageIndex { get; set; }

    public string Image
    {
        get {
            // ImageIndex must lie between 0 and 8 to index the nine-entry MapControl arrays; for
            // example, index 2 selects the third entry of each.
            return MapControl.Images[ImageIndex]; 
        }
    }

    public string ImageName
    {
        get
        {
            return MapControl.ImageNames[ImageIndex];
        }
    }

    public string DisableImage
    {
        get
        {
            return MapControl.DisableImages[ImageIndex];
        }
    }

    public string DisableImageName
    {
        get
        {
            return MapControl.DisapearImageNames[ImageIndex];
        }
    }

    public Hashtable getHash()
    {
        Hashtable hash = new Hashtable() {
            {"Name",this.Name},  
            {"Time",this.Time},
            {"Star1",this.Star1},    
            {"Star2",this.Star2},   
            {"Star3",this.Star3},
            {"isReview",this.isReview},
            {"ImageIndex",this.ImageIndex}
        };

        var arrayBlocks = new ArrayList();
        for (int i = 0; i < Blocks.Count; i++)
        {
            if(Blocks[i]!= null)
                arrayBlocks.Add(Blocks[i].name);
        }

        hash.Add("Blocks", arrayBlocks);

        return hash;
    }
}
