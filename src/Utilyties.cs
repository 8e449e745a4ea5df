using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// For the miscellany. Tools for everyone
/// </summary>
public class Utilyties
{
    /// <summary>
    /// Shuffles the specified list.
    /// </summary>
    /// <param name="list">The list.</param>
    /// <returns></returns>
    public static List<int> Shuffle(List<int> list)
    {
        // Shuffles in place (Fisher–Yates) and returns the same list, so the caller's list is
        // reordered as well.
        int n = list.Count;
        while (n > 1)
        {
            int k = (UnityEngine.Random.Range(0, n)) % n;
            n--;
            int temp = list[k];
            list[k] = list[n];
            list[n] = temp;
        }
        return list;
    }
}
