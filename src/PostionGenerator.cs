/*
 * Builds random layouts of non-overlapping 210x210 rectangles inside a band of the 1080x1920
 * design area. StartGeneratePos makes five attempts, each placing rectangles on a fresh occupancy
 * grid through GetRandomNode, CheckPosValid and SetMapNode, and keeps in the static lstPosRandom
 * only layouts that reach ten positions. GetLisPosRandom hands out one stored layout at random,
 * regenerating while none is stored. Positions come back as rectangle centers with the origin at
 * the design area's center and y growing upward.
 */
using UnityEngine;
using System.Collections.Generic;

public class PostionGenerator
{
public static PostionGenerator instance;

    //check state
    public static List<List<Vector2>> lstPosRandom = new List<List<Vector2>>();
    /// <summary>
    /// With a 960 half-height, the band's top edge is 960 - 280 = 680 and its bottom edge is -(960
    /// - 800) = -160, so the grid is 1080 by 840.
    /// </summary>
    static int topRandom = 280;
    static int botRandom = 800;
    static int width = 210;
    static int height = 210;

    public static void StartGeneratePos()
    {
        lstPosRandom = new List<List<Vector2>>();
        for (int i = 0; i < 5; i++)
        {
            List<Vector2> lstTmp = StartCreate(10, width, height, topRandom, botRandom);
            // A layout falls short when 501 tries cannot find room for a rectangle; such layouts
            // are dropped.
            if (lstTmp.Count >= 10)
            {
                lstPosRandom.Add(lstTmp);
            }
        }
    }  
 
    public static List<Vector2> GetLisPosRandom()
    {
        // Generates again until at least one layout holds 10 positions.
        while(lstPosRandom.Count <= 0){
            StartGeneratePos();
        }
        List<Vector2> lstRandom = lstPosRandom[Random.Range(0, lstPosRandom.Count)];
        // Reverse works in place, so the stored layout itself flips order each time it is picked,
        // and the caller receives that same list object.
        lstRandom.Reverse();
        return lstRandom;
    }
    
    public static List<Vector2> StartCreate(int nPoint, int widthObj, int heightObj, int topRandom, int botRandom)
    {
        float mW = Config.MAP_WIDTH / 2;
        float mH = Config.MAP_HEIGHT / 2;
        int top = (int)(mH - topRandom);
        int bot = -(int)(mH - botRandom);
        int left = -(int)(mW);
        int right = (int)(mW);
        int[,] map = InitMap(top, bot, left, right);
        List<Vector2> lstNodes = GetListRandomNodes(map, nPoint, top, bot, left, right, widthObj, heightObj);

        return lstNodes;
    }
    
    private static int[,] InitMap(int top, int bot, int left, int right)
    {
        // The grid is indexed [x, y] from the band's top-left corner; a cell holding 0 is free and
        // 1 is taken.
        int widthMap = Mathf.Abs(left) + Mathf.Abs(right);
        int heightMap = Mathf.Abs(top) + Mathf.Abs(bot);
        int[,] map = new int[widthMap, heightMap];
        for (int i = 0; i < widthMap; i++)
        {
            for (int j = 0; j < heightMap; j++)
            {
                map[i, j] = 0;
            }
        }
        return map;
    }
    
    private static List<Vector2> GetListRandomNodes(int[,] map, int n, int top, int bot, int left, int right, int widthObj, int heightObj)
    {
        List<Vector2> lstRandomNode = new List<Vector2>();

        while (n >= 0)
        {
            Vector2 node = GetRandomNode(map, top, bot, left, right, widthObj, heightObj);
            // A result of (-1,-1) means no free spot was found within the retry limit, so placement
            // stops here. Because the loop runs while n >= 0, up to n+1 positions are made.
            if (node.x < 0 && node.y < 0)
                break;

            node = AnhXaNode(node, top, bot, left, right, widthObj, heightObj);

            lstRandomNode.Add(node);
            n--;
        }
        return lstRandomNode;
    }
    
    private static Vector2 AnhXaNode(Vector2 node, int top, int bot, int left, int right, int widthObj, int heightObj)
    {
        // This turns a grid corner into a centered coordinate, with y flipped because grid y grows
        // downward. Example: corner (0,0) becomes (0 - 540 + 105, 680 - 0 - 105) = (-435, 575).
        node.x = node.x + left + widthObj / 2;
        node.y = top - node.y - heightObj / 2;

        return node;
    }
  
    private static Vector2 randomCustomNode(int[,] map, int top, int bot, int left, int right, int widthObj, int heightObj)
    {
        int widthMap = Mathf.Abs(left) + Mathf.Abs(right);
        int heightMap = Mathf.Abs(top) + Mathf.Abs(bot);
        // Unlike GetRandomNode, this marks the spot without checking it for overlap.
        int posX = Random.Range(0, widthMap - widthObj);
        int posY = Random.Range(0, heightMap - heightObj);
        SetMapNode(map, posX, posY, widthObj, heightObj);
        return new Vector2(posX, posY);
    }
  
    private static Vector2 GetRandomNode(int[,] map, int top, int bot, int left, int right, int widthObj, int heightObj)
    {
        int widthMap = Mathf.Abs(left) + Mathf.Abs(right);
        int heightMap = Mathf.Abs(top) + Mathf.Abs(bot);
        int posX = 0;
        int posY = 0;
        bool isValid;
        int maxRandom = 500;
        // The loop counts maxRandom from 500 down to 0, giving up to 501 tries. Random.Range
        // excludes its upper bound, so posX is at most 869 on a 1080-wide grid and the rectangle's
        // last column is 1078.
        while (maxRandom >= 0)
        {
            posX = Random.Range(0, widthMap - widthObj);
            posY = Random.Range(0, heightMap - heightObj);
            isValid = CheckPosValid(map, posX, posY, widthObj, heightObj);
            if (isValid){
                SetMapNode(map, posX, posY, widthObj, heightObj);
                return new Vector2(posX, posY);
            }
            maxRandom--;
        }
        return new Vector2(-1, -1);
    }
   
    private static bool CheckPosValid(int[,] map, int posX, int posY, int widthObj, int heightObj)
    {
        int tmpPosY = posY;
        // The rectangle is scanned column by column, with y reset for each column, and any marked
        // cell rejects the spot.
        for (int i = 0; i < widthObj; i++)
        {
            for (int j = 0; j < heightObj; j++)
            {
                if (map[posX, tmpPosY] == 1)
                {
                    return false;
                }
                tmpPosY += 1;
            }
            tmpPosY = posY;
            posX += 1;
        }
        return true;
    }
  
    private static void SetMapNode(int[,] map, int posX, int posY, int widthObj, int heightObj)
    {
        // This marks the same rectangle that CheckPosValid scans, so the two loops must keep
        // matching bounds.
        int tmpPosY = posY;
        for (int i = 0; i < widthObj; i++)
        {
            for (int j = 0; j < heightObj; j++)
            {
                map[posX, tmpPosY] = 1;
                tmpPosY += 1;
            }
            tmpPosY = posY;
            posX += 1;
        }
    }
}
