/*
 * Generates one counting round and passes it to the CountControlGUI fetched from the same object
 * in Awake. It picks how many images to show by level, a random image type and colour, and a wrong
 * answer near the true count. The correct answer is the image count itself.
 */
using UnityEngine;

public class CountControl : MonoBehaviour
{

    private CountControlGUI countControlGUI;
	// Use this for initialization
	void Awake ()
	{
        countControlGUI = gameObject.GetComponent<CountControlGUI>();
	}

    public void RandomGame(int level)
    {
        int numImageResult = getRandomNumImage(level);
   
        int imageType = RandomImage();
        int imageColorIndex = RandomImageColor();
        int numberResult = numImageResult;
        int otherNumber = getOtherNumberDif(numberResult);
        
        countControlGUI.ShowGame(imageType, imageColorIndex, numberResult, otherNumber);
    }
    private int getRandomNumImage(int level)
    {
        int num = 0;
        // Random.Range with ints excludes the upper bound. Level 0 gives 1 to 5, level 1 gives 6
        // to 10, and any other level leaves 0.
        switch (level)
        {
            case 0:
                num = Random.Range(1, 6);
                break;
            case 1:
                num = Random.Range(6, 11);
                break;
        }
        return num;
    }
    private int RandomImage()
    {
        return Random.Range(0, Config.numImageType);
    }

    private int RandomImageColor()
    {
        return Random.Range(0, Config.numImageColor);
    }

    private int getOtherNumberDif(int number)
    {
        int result = number;
        // Candidates lie within two of the answer, clamped to Config.minNumber and
        // Config.maxNumber. For example, an answer of 5 with limits 0 and 10 draws from 3 to 7
        // until it gets anything but 5.
        int maxNum = number + 2 > Config.maxNumber ? Config.maxNumber : number + 2;
        int mixNum = number - 2 < Config.minNumber ? Config.minNumber : number - 2;

        while (result == number)
        {
            result = Random.Range(mixNum, maxNum+1);
        }
        return result;
    }
    public void DestroyUI()
    {
        countControlGUI.DestroyGUI();
    }
}
