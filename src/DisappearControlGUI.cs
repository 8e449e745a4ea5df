/*
 * Draws the two phases of a disappear round on top of ImageControlGUI. First comes the full row of
 * images or numbers with the answer buttons hidden. Then the same row is rebuilt with the hidden
 * slot replaced by a question object, plus the answer choices. Each phase builds a new
 * goContainer, so the caller destroys the previous one first, as DisappearControl does. Slot
 * positions come from CreateGameObjectOnIndex, using the index and the row size.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisappearControlGUI : ImageControlGUI
{
    public void ShowFullImage(List<ImageGame> listImage)
    {
        createListimage(listImage);
        // The answer buttons stay hidden while the player memorises the row.
        resultControl.hideButton();
    }

    public void ShowImageContinue(List<ImageGame> listImage,
                                  int indexHide,
                                  int imageResult,
                                  int imageResultIndex,
                                  int otherImage,
                                  int otherImageIndex)
    {
        CreateListImageHideIndex(listImage, indexHide);

        ImageColor gobjResult = GetImageColorBy(imageResult, imageResultIndex);
        ImageColor gobjOtherresult = GetImageColorBy(otherImage, otherImageIndex);
       
        // Image answers go through the inherited CreateAnswer, while number answers use
        // handleCreateResult with a 0.8 scale and the inherited callbakcFunction.
        CreateAnswer(gobjResult, gobjOtherresult, true);
        
    }

    private void CreateListImageHideIndex(List<ImageGame> listImage, int indexHide)
    {
        goContainer = new GameObject();

        int size = listImage.Count;
        ImageColor gobjImageColor;
        for (int i = 0; i < size; i++)
        {       
            // The hidden slot gets two objects: the question marker and the real item, which is
            // kept in answerGO.
            if (i == indexHide)
            {
                CreateQuestionGO(indexHide, size);
                CreateAnswerGO(GetImageColorBy(listImage[i].image, listImage[i].colorIndex), indexHide, size);
            }
            else
            {
                gobjImageColor = GetImageColorBy(listImage[i].image, listImage[i].colorIndex);
                CreateImageColorOnIndex(gobjImageColor, i, size);
            }
        }
         
    }

    public void ShowFullNumber(List<int> listNumber)
    {
        CreateListNumber(listNumber);
        resultControl.hideButton();
    }

    public void ShowNumberContinue(List<int> listNumber,
                                  int indexHide,
                                  int numberResult,
                                  int otherNumberResult)
    {
        CreateListNumberHideIndex(listNumber, indexHide);
        
        // numberResult and otherNumberResult index listNumber directly, so each must be a valid
        // index into it.
        GameObject result = MathGUI.instance.listNumber[numberResult];
        GameObject otherResult = MathGUI.instance.listNumber[otherNumberResult];

        CreateAnswerNumberContinue(result, otherResult);
    }

    private void CreateAnswerNumberContinue(GameObject gobjResult, GameObject gobjOtherresult)
    {
        Vector3 scale = new Vector3(0.8f, 0.8f, 1f);
        resultControl.handleCreateResult(gobjResult, gobjOtherresult, scale, callbakcFunction);
    }

    private void CreateListNumber(List<int> listNumber)
    {
        goContainer = new GameObject();
        int size = listNumber.Count;
        GameObject gobjNumber;
        for (int i = 0; i < size; i++)
        {
            gobjNumber = MathGUI.instance.listNumber[listNumber[i]];
            
            CreateGameObjectOnIndex(gobjNumber, i, size);
        }
    }

    private void CreateListNumberHideIndex(List<int> listNumber, int indexHide)
    {
        goContainer = new GameObject();

        int size = listNumber.Count;
        GameObject gobjNumber;
        for (int i = 0; i < size; i++)
        {
            if (i == indexHide)
            {
                CreateQuestionGO(indexHide, size);
                CreateAnswerGO(MathGUI.instance.listNumber[listNumber[i]], indexHide, size);
            }
            else
            {
                gobjNumber = MathGUI.instance.listNumber[listNumber[i]];
                CreateGameObjectOnIndex(gobjNumber, i, size);
            }
        }

    }

    private void CreateAnswerGO(GameObject go, int index, int size)
    {
        answerGO = CreateGameObjectOnIndex(go, index, size);
        // Turning a flat sprite 90 degrees about Y leaves the stored item edge-on in its slot.
        answerGO.transform.Rotate(new Vector3(0, 90, 0));
    }

    
    
}
