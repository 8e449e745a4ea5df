/*
 * Turns a level into a puzzle grid size and hands a random puzzle to the PuzzleControlGUI on the
 * same object, which is fetched in Awake.
 */
using UnityEngine;

public class PuzzleControl : MonoBehaviour {

    private PuzzleControlGUI puzzleControlGUI;

	// Use this for initialization
    void Awake()
    {
        puzzleControlGUI = gameObject.GetComponent<PuzzleControlGUI>();
    }

    public void RandomPuzzle(int level)
    {
        int x_number = 1, y_number = 1;
        // Levels 0 to 3 give grids of 2x1, 2x2, 3x2 and 3x3; any other level keeps 1x1.
        switch (level)
        {
            case 0:
                x_number = 2;
                y_number = 1;
                break;
            case 1:
                x_number = 2;
                y_number = 2;
                break;
            case 2:
                x_number = 3;
                y_number = 2;
                break;
            case 3:
                x_number = 3;
                y_number = 3;
                break;
            default:
                break;
        }

        // The integer Range excludes its maximum, so for a non-empty list the index runs from 0 to
        // Count - 1.
        int numberPuzzle = Random.Range(0, PuzzleGUI.instance.lstPuzzle.Count);
        puzzleControlGUI.RandomPuzzle(numberPuzzle, x_number, y_number, level);
    }

    void Start()
    { }
	
	// Update is called once per frame
	void Update () {
	
	}

    // Destroy object
    public void DestroyUI()
    {
        puzzleControlGUI.DestroyGUI();
    }
}
