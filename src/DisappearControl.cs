/*
 * Builds memory rounds in which a row of images, colours or numbers is shown. After lostTime, one
 * item is replaced by a question and the player picks between the missing item and a decoy. Each
 * public Random method picks level + 1 items, chooses a hidden index and works out the correct
 * answer and a decoy that is not in the row. It then has DisappearControlGUI draw the full row and
 * schedules the hidden-row view. Image rounds wait through a coroutine and number rounds through
 * Async.Call; both destroy the full row before drawing the next view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.briribex;

public class DisappearControl : MonoBehaviour
{
    public const float TIME_SHOW_IMAGE = 1.5f;
    private DisappearControlGUI disappearControlGUI;

	// Use this for initialization
	void Awake ()
	{
        disappearControlGUI = gameObject.GetComponent<DisappearControlGUI>();
	}
	

    /// <summary>
    /// All shown images share one colour and differ in type. The decoy is the first type in the
    /// shuffled list after the shown ones, so it never appears in the row. For example, level 1
    /// with shuffle [3,0,4,...] shows types 3 and 0; hiding index 1 makes 0 the answer and 4 the
    /// decoy. Config.numImageType must exceed level + 1.
    /// </summary>
    public void RandomImageDisappear(int level, float lostTime)
    {
        int color = Random.Range(0, Config.numImageColor);
        int numImageShow = getNumImage(level);

        List<int> listImageRandom = CreateImageRandom();
        List<ImageGame> listImageShow = CreateListImageShow(listImageRandom, numImageShow, color);
        int indexHide = Random.Range(0, numImageShow);

        int imageResult = listImageRandom[indexHide];
        int imageResultIndex = color;
        int otherImage = listImageRandom[numImageShow];
        int otherImageIndex = color;

        disappearControlGUI.ShowFullImage(listImageShow);
        HandleShowGame(listImageShow, indexHide, imageResult, imageResultIndex, otherImage, otherImageIndex, lostTime);
    }

    /// <summary>
    /// Mirrors the image round: one image type, distinct shuffled colours, and the colour just past
    /// the shown ones as the decoy. Config.numImageColor must exceed level + 1.
    /// </summary>
    public void RandomColorDisappear(int level, float lostTime)
    {
        int image = Random.Range(0, Config.numImageType);
        int numImageShow = getNumImage(level);

        List<int> listColorRandom = CreateColorRandom();
        List<ImageGame> listImageShow = CreateListColorShow(listColorRandom, numImageShow, image);
        int indexHide = Random.Range(0, numImageShow);

        int imageResult = image;
        int imageResultIndex = listColorRandom[indexHide];
        int otherImage = image;
        int otherImageIndex = listColorRandom[numImageShow];

        disappearControlGUI.ShowFullImage(listImageShow);
        HandleShowGame(listImageShow, indexHide, imageResult, imageResultIndex, otherImage, otherImageIndex, lostTime);

    }

    /// <summary>
    /// Numbers come from a shuffle of 0 to Config.maxNumber - 1. The shown ones are the first level
    /// + 1 entries and the decoy is the next one; for example, shuffle [7,2,5,...] at level 1 shows
    /// 7 and 2 and offers 5.
    /// </summary>
    public void RandomNumberDisappear(int level, float lostTime)
    {
        
        int numberShow = getNumImage(level);

        List<int> listNumberRandom = CreateNumberRandom();
        List<int> listNumberShow = CreateListNumberShow(listNumberRandom, numberShow);
        int indexHide = Random.Range(0, numberShow);

        int numberResult = listNumberShow[indexHide];
        int otherNumberResult = listNumberRandom[numberShow];

        disappearControlGUI.ShowFullNumber(listNumberShow);
        HandleShowGameNumber(listNumberShow, indexHide, numberResult, otherNumberResult, lostTime);

    }

    /// <summary>
    /// Every shown pair differs from every other in both image and colour. The decoy is drawn
    /// against the same list, so it shares neither with any shown item, which needs at least level
    /// + 2 types and level + 2 colours.
    /// </summary>
    public void RandomImageColorDisappear(int level, float lostTime)
    {
        int numImageShow = getNumImage(level);

        List<ImageGame> listImageShow = CreateListImageColorShow(numImageShow);
        int indexHide = Random.Range(0, numImageShow);

        int imageResult = listImageShow[indexHide].image;
        int imageResultIndex = listImageShow[indexHide].colorIndex;

        ImageGame imageGame = GetOtherImageColorDiffIn(listImageShow);
        int otherImage = imageGame.image;
        int otherImageIndex = imageGame.colorIndex;

        disappearControlGUI.ShowFullImage(listImageShow);
        HandleShowGame(listImageShow, indexHide, imageResult, imageResultIndex, otherImage, otherImageIndex, lostTime);
    }
    #region createList
    /// <summary>
    /// Takes the first sizeImageShow types in order, all painted with the colour index passed in.
    /// sizeImageShow must not exceed the list length.
    /// </summary>
    private List<ImageGame> CreateListImageShow(List<int> listImageType, int sizeImageShow, int indexImage)
    {
        ImageGame imageGame;
        List<ImageGame> listImageGame = new List<ImageGame>();
        for (int i = 0; i < sizeImageShow; i++)
        {
            imageGame = new ImageGame();
            imageGame.image = listImageType[i];
            imageGame.colorIndex = indexImage;
            listImageGame.Add(imageGame);
        }
        return listImageGame;
    }

    private List<ImageGame> CreateListColorShow(List<int> listImageColor, int sizeImageShow, int image)
    {
        ImageGame imageGame;
        List<ImageGame> listImageGame = new List<ImageGame>();
        for (int i = 0; i < sizeImageShow; i++)
        {
            imageGame = new ImageGame();
            imageGame.image = image;
            imageGame.colorIndex = listImageColor[i];
            listImageGame.Add(imageGame);
        }
        return listImageGame;
    }

    /// <summary>
    /// Copies a prefix so the shuffled source stays intact and its next entry can serve as the
    /// decoy.
    /// </summary>
    private List<int> CreateListNumberShow(List<int> listAllNumber, int sizeNumberShow)
    {
        List<int> listNumber = new List<int>();
        for (int i = 0; i < sizeNumberShow; i++)
        {
            listNumber.Add(listAllNumber[i]);
        }
        return listNumber;
    }
    
    #endregion

    #region Game really

    private void HandleShowGame(
                    List<ImageGame> listImage,
                    int indexHide,
                    int imageResult,
                    int imageResultIndex,
                    int otherImage,
                    int otherImageIndex,
                    float lostTime)
    {
        // Returns at once. The hidden-row view appears after lostTime seconds through
        // ShowCoroutineGame, and does not appear if this GameObject is deactivated or destroyed
        // first, since that stops the coroutine.
        StartCoroutine(ShowCoroutineGame(listImage, indexHide, imageResult, imageResultIndex, otherImage, otherImageIndex, lostTime));
    }
    IEnumerator ShowCoroutineGame(
                    List<ImageGame> listImage,
                    int indexHide,
                    int imageResult,
                    int imageResultIndex,
                    int otherImage,
                    int otherImageIndex,
                    float lostTime)
    {
        yield return new WaitForSeconds(lostTime);
        ShowGame(listImage, indexHide, imageResult, imageResultIndex, otherImage, otherImageIndex);
        
    }
    private void ShowGame(List<ImageGame> listImage,
                              int indexHide,
                              int imageResult,
                              int imageResultIndex,
                              int otherImage,
                              int otherImageIndex)
    {
        // The full row is removed before the hidden-row view is built, so the two never show at
        // once.
        disappearControlGUI.DestroyGUI();
        disappearControlGUI.ShowImageContinue(listImage, indexHide, imageResult, imageResultIndex, otherImage, otherImageIndex);
    }

    private void HandleShowGameNumber(List<int> listNumberShow,
                                      int indexHide,
                                      int numberResult,
                                      int otherNumberResult,
                                      float lostTime)
    {
        
        // Uses the same delay as the image rounds, but scheduled through Async.Call rather than a
        // coroutine.
        Async.Call(delegate()
        {
            ShowGameNumber(listNumberShow,indexHide,numberResult,otherNumberResult);
        },lostTime);
    }

    private void ShowGameNumber(List<int> listNumberShow,
                                      int indexHide,
                                      int numberResult,
                                      int otherNumberResult)
    {
        disappearControlGUI.DestroyGUI();
        disappearControlGUI.ShowNumberContinue(listNumberShow, indexHide, numberResult, otherNumberResult);
    }
    #endregion

    #region create list

    private List<int> CreateImageRandom()
    {
        List<int> lisImage = new List<int>();

        int countImageType = Config.numImageType;
        for (int i = 0; i < countImageType; i++)
        {
            lisImage.Add(i);
        }
        // Holds each type index from 0 to Config.numImageType - 1 once. The shuffle swaps in place
        // and returns the same list.
        lisImage = Utilyties.Shuffle(lisImage);
        return lisImage;
    }

    private List<int> CreateColorRandom()
    {
        List<int> lisColor = new List<int>();

        int countImageColor = Config.numImageColor;
        for (int i = 0; i < countImageColor; i++)
        {
            lisColor.Add(i);
        }
        lisColor = Utilyties.Shuffle(lisColor);
        return lisColor;
    }

    private List<int> CreateNumberRandom()
    {
        List<int> listNumber = new List<int>();

        // Holds each value from 0 to Config.maxNumber - 1 once, so Config.maxNumber itself is
        // never shown.
        int countNumber = Config.maxNumber;
        for (int i = 0; i < countNumber; i++)
        {
            listNumber.Add(i);
        }
        listNumber = Utilyties.Shuffle(listNumber);
        return listNumber;
    }
    #endregion
    private int getNumImage(int level)
    {
        // Level 0 shows one item and level 2 shows three.
        return 1 + level;
    }

    public void DestroyUI()
    {
        disappearControlGUI.DestroyGUI();
    }

    #region image color

    private List<ImageGame> CreateListImageColorShow(int sizeImageShow)
    {
        List<ImageGame> listImageGame = new List<ImageGame>();
     
        ImageGame imageGame;
        for (int i = 0; i < sizeImageShow; i++)
        {      
            imageGame = GetOtherImageColorDiffIn(listImageGame);
            listImageGame.Add(imageGame);
        }

        listImageGame = ShuffleListImageColor(listImageGame);
        return listImageGame;
    }

    /// <summary>
    /// Empties inputList by moving a randomly chosen remaining element into a new list at each
    /// step. Callers must not rely on the argument's contents afterwards.
    /// </summary>
    private List<ImageGame> ShuffleListImageColor(List<ImageGame> inputList)
    {
        List<ImageGame> newList = new List<ImageGame>();
        int index = 0;

        while (inputList.Count > 0)
        {
            index = Random.Range(0, inputList.Count);
            newList.Add(inputList[index]);
            inputList.RemoveAt(index);
        }

        return newList;
    }

    /// <summary>
    /// Redraws random pairs until one shares neither image nor colour with any entry. For example,
    /// against [(2,1)], (2,3) is rejected for its image and (0,0) is accepted. This relies on the
    /// list holding fewer entries than both Config.numImageType and Config.numImageColor.
    /// </summary>
    private ImageGame GetOtherImageColorDiffIn(List<ImageGame> lstImageGame)
    {
        ImageGame newImageGame = new ImageGame();

        bool isLoop = true;
        while (isLoop)
        {
            newImageGame.image = Random.Range(0, Config.numImageType);
            newImageGame.colorIndex = Random.Range(0, Config.numImageColor);
            if (!checkExist(lstImageGame, newImageGame))
            {
                isLoop = false;
            }
        }
        return newImageGame;
    }

    /// <summary>
    /// Returns true when some entry matches the item in image or in colour. The loop stops with
    /// index on the first match; if none matches, it runs off the end and the comparison is false.
    /// An empty list gives false.
    /// </summary>
    private bool checkExist(List<ImageGame> lstSrc, ImageGame item)
    {
        bool isSuccess = true;
        int index = 0;
        while (index < lstSrc.Count && isSuccess)
        {
            if (lstSrc[index].image == item.image || lstSrc[index].colorIndex == item.colorIndex)
            {
                isSuccess = false;
            }
            else
            {
                index++;
            }
        }
        return index < lstSrc.Count;
    }
    #endregion
}
