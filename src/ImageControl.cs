/*
 * Generates the index data for the picture puzzles and hands it to the ImageControlGUI found on
 * the same GameObject in Awake. Each Random* method draws picture-type and color indexes with
 * Unity's integer Random.Range, whose upper bound is exclusive, so the values run from 0 to
 * Config.numImageType - 1 or Config.numImageColor - 1. The same-image and same-color rounds build
 * a question pair, a correct pair and a distractor pair. The continue rounds build a row of 2 +
 * level pairs, the pair that completes it and a distractor. The Get* helpers redraw in a loop
 * until a value differs from every value it must avoid.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageControl : MonoBehaviour
{
    private ImageControlGUI imageControlGUI;
    private void Awake()
    {
        imageControlGUI = gameObject.GetComponent<ImageControlGUI>();
    }

    public void RandomSameImage(int level)
    {
        int indexImage = Random.Range(0, Config.numImageType);
        int indexColor = Random.Range(0, Config.numImageColor);
        int imageResult = 0;
        int imageResultIndex = 0;
        int otherImage = 0;
        int otherImageIndex = 0;
        // Level 0: the correct answer repeats the question's picture and color, and the distractor
        // keeps the color with another picture. Level 1: the correct answer keeps the picture with
        // a new color, and the distractor has another picture and a color unlike both the
        // question's and the answer's. Any other level leaves all four result values at 0.
        switch (level)
        {
            case 0:
                imageResult = indexImage;
                imageResultIndex = indexColor;
                otherImage = GetRandomOtherImage(indexImage);
                otherImageIndex = indexColor;
                break;
            case 1:
                imageResult = indexImage;
                imageResultIndex = GetRandomOtherImageIndex(indexColor);
                otherImage = GetRandomOtherImage(indexImage);
                otherImageIndex = GetRandomOtherImageIndex(indexColor, imageResultIndex);
                break;
        }
        imageControlGUI.ShowSameImage(indexImage, indexColor, imageResult, imageResultIndex, otherImage, otherImageIndex);
    }

    public void RandomSameColor(int level)
    {
        int indexImage = Random.Range(0, Config.numImageType);
        int indexColor = Random.Range(0, Config.numImageColor);
        int imageResult = 0;
        int imageResultIndex = 0;
        int otherImage = 0;
        int otherImageIndex = 0;
        // Level 0: the correct answer is identical to the question, and the distractor keeps the
        // picture with another color. Level 1: the answer keeps the color with another picture,
        // and the distractor's picture differs from both the question's and the answer's, with a
        // color unlike the question's.
        switch (level)
        {
            case 0:
                imageResult = indexImage;
                imageResultIndex = indexColor;
                otherImage = indexImage;
                otherImageIndex = GetRandomOtherImageIndex(indexColor);
                break;
            case 1:
                imageResult = GetRandomOtherImage(indexImage);
                imageResultIndex = indexColor;
                otherImage = GetRandomOtherImage(indexImage, imageResult);
                otherImageIndex = GetRandomOtherImageIndex(indexColor);
                break;
        }
        imageControlGUI.ShowImage(indexImage, indexColor, imageResult, imageResultIndex, otherImage, otherImageIndex);
    }

    public void RandomContinueImage(int level)
    {
        List<ImageGame> listImage = new List<ImageGame>();
        int indexColor = Random.Range(0, Config.numImageColor);
        int imageResult = 0;
        int imageResultIndex = 0;
        int otherImage = 0;
        int otherImageIndex = 0;

        ImageGame img;
        // Example: level 1 gives sizeAsk 3. Entries 0 to 2 of lstImage are shown in one color,
        // entry 3 becomes the correct answer, and the distractor is one of the three shown.
        // lstImage must hold more than sizeAsk entries.
        int sizeAsk = 2 + level;
        List<int> lstImage = CreateImageRandom();
        for (int i = 0; i < sizeAsk; i++)
        {
            img = new ImageGame();
            img.image = lstImage[i];
            img.colorIndex = indexColor;
            listImage.Add(img);
        }

        imageResult = lstImage[sizeAsk];
        imageResultIndex = indexColor;
        otherImage = lstImage[Random.Range(0, sizeAsk)];
        otherImageIndex = indexColor;
        imageControlGUI.ShowImageContinue(listImage, imageResult, imageResultIndex, otherImage, otherImageIndex);
    }

    public void RandomContinueColor(int level)
    {
        List<ImageGame> listImage = new List<ImageGame>();
        int indexImage = Random.Range(0, Config.numImageType);
        int imageResult = 0;
        int imageResultIndex = 0;
        int otherImage = 0;
        int otherImageIndex = 0;

        ImageGame img;
        // Same scheme as RandomContinueImage with the roles swapped: one picture throughout, the
        // colors taken in list order, and the answer is the color entry just after the shown ones.
        int sizeAsk = 2 + level;
        List<int> lstColor = CreateColorRandom();
        for (int i = 0; i < sizeAsk; i++)
        {
            img = new ImageGame();
            img.image = indexImage;
            img.colorIndex = lstColor[i];
            listImage.Add(img);
        }

        imageResult = indexImage;
        imageResultIndex = lstColor[sizeAsk];
        otherImage = indexImage;
        otherImageIndex = lstColor[Random.Range(0, sizeAsk)];
        imageControlGUI.ShowImageContinue(listImage, imageResult, imageResultIndex, otherImage, otherImageIndex);
    }

    public void RandomContinueImageColor(int level)
    {
        // Every pair in the row has a picture and a color unused by the others. The pair drawn by
        // GetOtherImageColorDiffIn shares neither with any shown pair. ShowImageContinue receives
        // that drawn pair in its first result slots and the pair picked from the row in the
        // second.
        int sizeImageShow = level + 2;
        List<ImageGame> lstImageColorShow = CreateListImageColorShow(sizeImageShow);
        int indexResult = Random.Range(0, sizeImageShow);
        int imageResult = lstImageColorShow[indexResult].image;
        int imageResultIndex = lstImageColorShow[indexResult].colorIndex;

        ImageGame otherImageGame = GetOtherImageColorDiffIn(lstImageColorShow);
        int otherImage = otherImageGame.image;
        int otherImageIndex = otherImageGame.colorIndex;

        imageControlGUI.ShowImageContinue(lstImageColorShow, otherImage, otherImageIndex, imageResult, imageResultIndex);
    }

    /// <summary>
    /// Its length comes from ImageGUI.instance.imageTypes.Count, not from Config.numImageType. It
    /// holds each index once before Utilyties.Shuffle is applied.
    /// </summary>
    private List<int> CreateImageRandom()
    {
        List<int> listindex = new List<int>();
        int materialLength = ImageGUI.instance.imageTypes.Count;
        for (int i = 0; i < materialLength; i++)
        {
            listindex.Add(i);
        }
        listindex = Utilyties.Shuffle(listindex);
        return listindex;
    }

    private List<int> CreateColorRandom()
    {
        List<int> listindex = new List<int>();
        int materialLength = ImageGUI.instance.imageColors.Count;
        for (int i = 0; i < materialLength; i++)
        {
            listindex.Add(i);
        }
        listindex = Utilyties.Shuffle(listindex);
        return listindex;
    }

    /// <summary>
    /// Each new pair is checked against the pairs already added, so no two share a picture or a
    /// color. For example, size 3 yields three distinct pictures in three distinct colors. The
    /// order is then randomized.
    /// </summary>
    private List<ImageGame> CreateListImageColorShow(int sizeImageShow)
    {
        List<ImageGame> lst = new List<ImageGame>();
        ImageGame imageGame;
        for (int i = 0; i < sizeImageShow; i++)
        {
            imageGame = GetOtherImageColorDiffIn(lst);
            lst.Add(imageGame);
        }
        lst = ShuffleListImageColor(lst);
        return lst;
    }

    /// <summary>
    /// Removes a random element at each step until the input is empty, so the caller's list is
    /// consumed and the new list holds the same items.
    /// </summary>
    private List<ImageGame> ShuffleListImageColor(List<ImageGame> inputList)
    {
        List<ImageGame> randomList = new List<ImageGame>();

        while (inputList.Count > 0)
        {
            int randomIndex = Random.Range(0, inputList.Count);
            randomList.Add(inputList[randomIndex]);
            inputList.RemoveAt(randomIndex);
        }
        return randomList;
    }
    /// <summary>
    /// Redraws until checkExist reports no clash. An empty list accepts the first draw. The list
    /// must hold fewer entries than both Config.numImageType and Config.numImageColor, or no pair
    /// can qualify.
    /// </summary>
    private ImageGame GetOtherImageColorDiffIn(List<ImageGame> lstImageGame)
    {
        ImageGame otherImageGame = new ImageGame();
        bool isExist = true;
        while (isExist)
        {
            otherImageGame.image = Random.Range(0, Config.numImageType);
            otherImageGame.colorIndex = Random.Range(0, Config.numImageColor);

            if (checkExist(lstImageGame, otherImageGame) == false)
            {
                isExist = false;
            }
        }
        return otherImageGame;
    }

    /// <summary>
    /// Returns true when any entry shares the picture or the color. A match clears result without
    /// advancing i, which leaves i below Count. Example: with the list [(2,1)], item (2,3) gives
    /// true and item (0,3) gives false.
    /// </summary>
    private bool checkExist(List<ImageGame> lstSrc, ImageGame item)
    {
        bool result = true;
        int i = 0;
        while (i < lstSrc.Count && result)
        {
            if (lstSrc[i].image == item.image || lstSrc[i].colorIndex == item.colorIndex)
            {
                result = false;
            }
            else
            {
                i++;
            }
        }
        return i < lstSrc.Count;
    }

    /// <summary>
    /// Draws color indexes until one differs from the argument. Config.numImageColor must be at
    /// least 2 for the loop to end.
    /// </summary>
    private int GetRandomOtherImageIndex(int indexImage)
    {
        int otherIndexImage = indexImage;
        while (otherIndexImage == indexImage)
        {
            otherIndexImage = Random.Range(0, Config.numImageColor);
        }
        return otherIndexImage;
    }
    /// <summary>
    /// Avoids both arguments, so at least three colors are needed when they differ.
    /// </summary>
    private int GetRandomOtherImageIndex(int indexImage, int imageResultIndex)
    {
        int otherIndexImage = indexImage;
        while (otherIndexImage == indexImage || otherIndexImage == imageResultIndex)
        {
            otherIndexImage = Random.Range(0, Config.numImageColor);
        }
        return otherIndexImage;
    }
    /// <summary>
    /// Draws picture indexes until one differs from the argument. At least two picture types are
    /// needed.
    /// </summary>
    private int GetRandomOtherImage(int image)
    {
        int otherImage = image;
        while (otherImage == image)
        {
            otherImage = Random.Range(0, Config.numImageType);
        }
        return otherImage;
    }
    /// <summary>
    /// Avoids both arguments, so at least three picture types are needed when they differ.
    /// </summary>
    private int GetRandomOtherImage(int image, int imageResult)
    {
        int otherImage = image;
        while (otherImage == image || otherImage == imageResult)
        {
            otherImage = Random.Range(0, Config.numImageType);
        }
        return otherImage;
    }
    /// <summary>
    /// The GUI destroys only the container it created most recently.
    /// </summary>
    public void DestroyUI()
    {
        imageControlGUI.DestroyGUI();
    }
}
