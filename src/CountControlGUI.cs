/*
 * Draws a counting round: numImage copies of one coloured image at random positions under a fresh
 * goContainer, then the correct and wrong counts as answer choices through the inherited
 * resultControl. Both answers come from MathGUI.instance.listNumber, indexed by the number itself.
 */
using UnityEngine;
using System.Collections.Generic;


public class CountControlGUI : ImageControlGUI
{
    public void ShowGame(int image, int imageColor, int numberResult, int otherNumberResult)
    {
        CreateImage(image, imageColor, numberResult);
        createAnswer(numberResult, otherNumberResult);
    }

    private void createAnswer(int numberResult, int otherNumberResult)
    {

        GameObject result = MathGUI.instance.listNumber[numberResult];
        GameObject otherResult = MathGUI.instance.listNumber[otherNumberResult];

        Vector3 scale = new Vector3(1.8f, 1.8f, 1f);

        // Number answers here are drawn at 1.8 scale and pass no callback.
        resultControl.handleCreateResult(result, otherResult, scale, null);
    }

    private void CreateImage(int image, int imageColor, int numImage)
    {
        float scale = 0.6f;
        goContainer = new GameObject();

        ImageColor imageResult = GetImageColorBy(image, imageColor);

        GameObject imgOb = imageResult.image;

        UISprite imageSprite = imgOb.transform.FindChild("Image").gameObject.GetComponent<UISprite>();
        // The colour is set on the template's "Image" child before the loop, so every instance
        // made from it carries that colour.
        imageSprite.color = ImageGUI.instance.imageColors[imageResult.colorIndex];

        // Only the first numImage positions are used, so the generated list must be at least that
        // long.
        List<Vector2> lisPos = PostionGenerator.GetLisPosRandom();
        GameObject objetnew;
        Vector2 pos;
        for (int i = 0; i < numImage; i++)
        {
            objetnew = Instantiate(imgOb, new Vector3(0, 0, 0), transform.rotation) as GameObject;
            objetnew.transform.parent = goContainer.transform;
            
            pos = lisPos[i];
            objetnew.transform.position = new Vector3(pos.x, pos.y, 0);
            objetnew.transform.localScale = new Vector3(scale, scale, 0);
        }
    }

    private GameObject getNumberImage(int number)
    {
        GameObject numberImage;
        if (number >= 10)
        {
            numberImage = new GameObject();
            // Splits a two-digit number into digit sprites; for example, 12 gives tens 1 and units
            // 2. The listNumber entries themselves are re-parented under the new object rather
            // than instantiated.
            int tens = number / 10;
            int units = number % 10;
            GameObject tensImage = MathGUI.instance.listNumber[tens];
            GameObject unitsImage = MathGUI.instance.listNumber[units];
            tensImage.transform.parent = numberImage.transform;
            unitsImage.transform.parent = numberImage.transform;
        }
        else
        {
            numberImage = MathGUI.instance.listNumber[number];
        }
        return numberImage;
    }
}
