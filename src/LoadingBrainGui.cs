/*
 * Selects which of three brain objects the loading screen shows. UpdateBrainTypeChoose stores a
 * type chosen from the map name in the static BRAIN_TYPE_CHOOSE, and Start then activates the
 * matching object and hides the other two.
 */
using UnityEngine;
using System.Collections.Generic;
public class LoadingBrainGui : MonoBehaviour
{
	public GameObject full; 
	public GameObject right;
	public GameObject left;
	private static Dictionary<string, int> dz;
	public const int BRAIN_TYPE_FULL = 1;
	public const int BRAIN_TYPE_RIGHT = 2;
	public const int BRAIN_TYPE_LEFT = 3;
	
	public static int BRAIN_TYPE_CHOOSE = BRAIN_TYPE_FULL;
	void Start ()
	{
		switch(BRAIN_TYPE_CHOOSE)
		{
			case BRAIN_TYPE_FULL:
				full.SetActive(true);
				right.SetActive(false);
				left.SetActive(false);
				break;
			case BRAIN_TYPE_RIGHT:
				right.SetActive(true);
				full.SetActive(false);
				left.SetActive(false);
				break;
			case BRAIN_TYPE_LEFT:
				left.SetActive(true);
				full.SetActive(false);
				right.SetActive(false);
				break;
		}
	}
	void HideAll()
	{
		full.SetActive(false);
		right.SetActive(false);
		left.SetActive(false);
	}

	/// <summary>
	/// A name not listed leaves the previous choice unchanged. Before any call, the choice is
	/// BRAIN_TYPE_FULL.
	/// </summary>
	public static void UpdateBrainTypeChoose(string mapName){
		switch(mapName){
		case "TestingMap":
		case "Memory":
		case "Puzzle":
		case "Roshambo":
		case "Tutorial_Map":
			BRAIN_TYPE_CHOOSE = BRAIN_TYPE_FULL;
			break;
		case "Similarity":
		case "Difference":
			BRAIN_TYPE_CHOOSE = BRAIN_TYPE_RIGHT;
			break;
		case "Count":
		case "Calculation":
		case "Operation":
		case "Comparision":
			BRAIN_TYPE_CHOOSE = BRAIN_TYPE_LEFT;
			break;
		}
	}
}
