// Plain stand-ins for the outside services (Google Analytics, Google ads, Facebook, the leaderboard, the rate-us popup and Google billing): each prints what the real service would have been asked.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() { instance = this; }

    public void LogScreen(string title) { Console.WriteLine("[analytics] screen " + title); }
}

public static class GoogleAdsController
{
    public static void Hide() { Console.WriteLine("[ads] hide banner"); }
}

public static class FacebookController
{
    public static void PostWithAuthCheck(string message = "", string link = "")
    {
        Console.WriteLine("[facebook] post \"" + message + "\"" + (link == "" ? "" : " " + link));
    }
}

/// <summary>Keeps the best score submitted to each board in this run.</summary>
public static class LeaderBoardController
{
    static readonly Dictionary<string, int> best = new Dictionary<string, int>();

    public static void SubmitScore(string board, int score)
    {
        if (!best.TryGetValue(board, out int old) || score > old) best[board] = score;
        Console.WriteLine("[leaderboard] submit " + score + " to " + board);
    }

    public static void ShowLeaderBoardsUI(string board)
    {
        Console.WriteLine("[leaderboard] show " + board + ": best " + (best.TryGetValue(board, out int score) ? score.ToString() : "none"));
    }
}

public class AndroidRateUsPopUp
{
    public string title, message, url;

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        Console.WriteLine("[rate] " + title + ": " + message + " (" + url + ")");
        return new AndroidRateUsPopUp { title = title, message = message, url = url };
    }
}

/// <summary>A purchase as Google billing would report it; this stand-in makes none, so nothing is ever paid.</summary>
public class GooglePurchaseTemplate
{
    public string SKU;
    public string orderId;
}
