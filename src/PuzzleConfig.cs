/*
 * Holds a shared static list of Puzzle arrays and the flag isMakingPuzzle.
 */
using UnityEngine;
using System.Collections.Generic;
public class PuzzleConfig : MonoBehaviour {
    public static List<Puzzle[]> lstPuzzle = new List<Puzzle[]>();	
	public static bool isMakingPuzzle = false;
}
