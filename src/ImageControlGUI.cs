/*
 * Turns ImageControl's index data into NGUI objects and animations, and gives the two answer
 * choices to the scene's ResultControl. The same-image and same-color screens instantiate the
 * question picture itself as goContainer under UIR and start an endless scale pulse on one of its
 * children. The continue screens run a coroutine that fills a new goContainer with the row, a
 * blinking question mark (qGo) and an answer (answerGO) turned edge-on. Repeating effects
 * reschedule themselves through com.briribex.Async.Call and stop once their target or goContainer
 * is destroyed, so DestroyGUI is what ends them. Placement comes from GetPostion's fixed slot
 * tables.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Pairs a picture prefab with an index into ImageGUI.instance.imageColors, which gives the tint
/// for the prefab's "Image" child.
/// </summary>
[System.Serializable]
public class ImageColor
{
    public GameObject image;
    public int colorIndex;
}
public class ImageControlGUI : MonoBehaviour
{
    /// <summary>
    /// Parent for the question picture on the same-image and same-color screens. The continue-mode
    /// container is created at the scene root instead.
    /// </summary>
    public GameObject UIR;
    protected ResultControl resultControl;
    /// <summary>
    /// The only object DestroyGUI removes. Each Show call replaces the reference, so an earlier
    /// container is no longer reachable through it.
    /// </summary>
    protected GameObject goContainer;
    /// <summary>
    /// Set by CreateQuestionGO and rotated by StartEffectAfterSelectQuestion, so the callback works
    /// only after a continue screen has been built.
    /// </summary>
    private GameObject qGo;
    protected GameObject answerGO;
    private void Awake()
    {
        // The scene must contain an object named "ResultControl" that carries a ResultControl
        // component.
        resultControl = GameObject.Find("ResultControl").GetComponent<ResultControl>();
    }
    public void ShowSameImage(int image, int indexImage, int imageResult, int imageResultIndex, int otherImage, int otherImageIndex)
    {
        ImageColor imgColorResultQuest = GetImageColorBy(image, indexImage);
        ImageColor imgColorResult = GetImageColorBy(imageResult, imageResultIndex);
        ImageColor imgColorOtherresult = GetImageColorBy(otherImage, otherImageIndex);

        // Must come before the effect, because StartEffectSameImage reads the "Stroke" child of
        // the goContainer created here.
        CreateQuestion(imgColorResultQuest);

        StartEffectSameImage();

        CreateAnswer(imgColorResult, imgColorOtherresult);
    }

    public void ShowImage(int image, int indexImage, int imageResult, int imageResultIndex, int otherImage, int otherImageIndex)
    {
        ImageColor imgColorResultQuest = GetImageColorBy(image, indexImage);
        ImageColor imgColorResult = GetImageColorBy(imageResult, imageResultIndex);
        ImageColor imgColorOtherresult = GetImageColorBy(otherImage, otherImageIndex);

        CreateQuestion(imgColorResultQuest);

        // The answer's color index selects an entry of AnimationConfig.instance.lstColor, so it
        // must be within that list's range.
        StartEffectSameColor(imageResultIndex);

        CreateAnswer(imgColorResult, imgColorOtherresult);
    }

    public void ShowImageContinue(List<ImageGame> listImage, int imageResult, int imageResultIndex, int otherImage, int otherImageIndex)
    {
        // Runs as a coroutine so that the row items can appear one at a time.
        StartCoroutine(StartAnimateCreateImageContinue(listImage, imageResult, imageResultIndex, otherImage, otherImageIndex));
    }

    private IEnumerator StartAnimateCreateImageContinue(List<ImageGame> listImage, int imageResult, int imageResultIndex, int otherImage, int otherImageIndex)
    {
        // An empty object at the scene root. Every row item, the question mark and the answer are
        // parented under it.
        goContainer = new GameObject();
        int size = listImage.Count;
        for (int i = 0; i < size; i++)
        {
            ImageColor imgColor = GetImageColorBy(listImage[i].image, listImage[i].colorIndex);
            // The layout uses size + 1 slots, which leaves the last one for the question mark.
            // With 2 items, size + 1 is 3, so the items sit at x -330 and 0 and the mark at 330,
            // all at y 200.
            CreateImageColorOnIndex(imgColor, i, size + 1);
            yield return new WaitForSeconds(AnimationConfig.instance.TimeContinueAppear);
        }
        CreateQuestionGO(size, size + 1);
        yield return new WaitForSeconds(AnimationConfig.instance.TimeContinueAppear);
        ImageColor imgColorResult = GetImageColorBy(imageResult, imageResultIndex);
        ImageColor imgColorOtherresult = GetImageColorBy(otherImage, otherImageIndex);
        // The answer takes the question mark's slot. CreateAnswerGO turns it 90 degrees about Y,
        // so it stays edge-on until the callback rotates it.
        CreateAnswerGO(imgColorResult, size, size + 1);
        CreateAnswer(imgColorResult, imgColorOtherresult, true);
    }

    /// <summary>
    /// Same placement without a question slot or delays: size items in size slots.
    /// </summary>
    protected void createListimage(List<ImageGame> listImage)
    {
        goContainer = new GameObject();
        ImageColor imgColor;
        int size = listImage.Count;
        for (int i = 0; i < size; i++)
        {
            imgColor = GetImageColorBy(listImage[i].image, listImage[i].colorIndex);
            CreateImageColorOnIndex(imgColor, i, size);
        }
    }
    /// <summary>
    /// Sets the world position before parenting. Assigning transform.parent keeps the world
    /// position, so GetPostion is used as world coordinates here, unlike in
    /// CreateImageColorOnIndex.
    /// </summary>
    protected GameObject CreateGameObjectOnIndex(GameObject go, int index, int size)
    {
        GameObject goComponent = Instantiate(go, new Vector3(0, 0, 0), transform.rotation) as GameObject;
        goComponent.transform.position = GetPostion(index, size);
        goComponent.transform.parent = goContainer.transform;
        goComponent.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        return goComponent;
    }
    protected GameObject CreateImageColorOnIndex(ImageColor imgColor, int index, int size)
    {
        // The prefab needs a child named "Image" with a UISprite. It is parented before
        // localPosition is set, so its position is relative to goContainer.
        GameObject goComponent = Instantiate(imgColor.image, new Vector3(0, 0, 0), transform.rotation) as GameObject;
        UISprite ui = goComponent.transform.FindChild("Image").GetComponent<UISprite>();
        goComponent.transform.parent = goContainer.transform;
        ui.color = ImageGUI.instance.imageColors[imgColor.colorIndex];
        goComponent.transform.localPosition = GetPostion(index, size);
        goComponent.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        return goComponent;
    }
    protected GameObject CreateQuestionGO(int index, int size)
    {
        qGo = Instantiate(ImageGUI.instance.QuestionGO, Vector3.zero, transform.rotation) as GameObject;
        qGo.transform.parent = goContainer.transform;
        // A Z scale of 0 flattens the mark on its depth axis.
        qGo.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        qGo.transform.localPosition = GetPostion(index, size);
        StartEffectQuestion(qGo);
        return qGo;
    }
    protected void CreateAnswerGO(ImageColor imgColorResult, int index, int size)
    {
        answerGO = CreateImageColorOnIndex(imgColorResult, index, size);
        answerGO.transform.Rotate(new Vector3(0, 90, 0));
    }
    /// <summary>
    /// Starts an endless blink between the sprite's current color and AnimationConfig's
    /// ColorQuestFadeOut.
    /// </summary>
    private void StartEffectQuestion(GameObject goQuest)
    {
        float TimeQuestFadeOut = AnimationConfig.instance.TimeQuestFadeOut;
        float TimeQuestFadeIn = AnimationConfig.instance.TimeQuestFadeIn;
        Color ColorQuestIn = goQuest.GetComponent<UISprite>().color;
        Color ColorQuestFadeOut = AnimationConfig.instance.ColorQuestFadeOut;
        FadeOutQuestGo(goQuest, TimeQuestFadeOut, TimeQuestFadeIn, ColorQuestIn, ColorQuestFadeOut);
    }
    /// <summary>
    /// Each half starts its tween and schedules the other half after the tween's duration. The
    /// cycle ends at the first step after goQuest has been destroyed, since a destroyed Unity
    /// object compares equal to null.
    /// </summary>
    private void FadeOutQuestGo(GameObject goQuest, float timeFadeOut, float timeFadeIn, Color ColorIn, Color colorOut)
    {
        if (goQuest == null)
        {
            return;
        }
        TweenColor.Begin(goQuest, timeFadeOut, colorOut);
        com.briribex.Async.Call(() =>
        {
            FadeInQuestGo(goQuest, timeFadeOut, timeFadeIn, ColorIn, colorOut);
        }, timeFadeOut);
    }
    private void FadeInQuestGo(GameObject goQuest, float timeFadeOut, float timeFadeIn, Color ColorIn, Color colorOut)
    {
        if (goQuest == null)
        {
            return;
        }
        TweenColor.Begin(goQuest, timeFadeIn, ColorIn);
        com.briribex.Async.Call(() =>
        {
            FadeOutQuestGo(goQuest, timeFadeOut, timeFadeIn, ColorIn, colorOut);
        }, timeFadeIn);
    }

    /// <summary>
    /// Sizes 1 to 3 place items in one row at y 200. Any other size, including 0, uses the six-slot
    /// two-row grid, and an index with no case returns the origin. Example: size 4 with index 3
    /// gives (-330, 0, 0).
    /// </summary>
    protected Vector3 GetPostion(int index, int size)
    {
        Vector3 vt = new Vector3(0, 0, 0);
        switch (size)
        {
            case 1:
                vt = getPostionForSize1();
                break;
            case 2:
                vt = getPostionForSize2(index);
                break;
            case 3:
                vt = getPostionForSize3(index);
                break;
            default:
                vt = getPostionForSize4(index);
                break;
        }
        return vt;
    }

    private Vector3 getPostionForSize1()
    {
        Vector3 vt = new Vector3(0, 200, 0);
        return vt;
    }

    private Vector3 getPostionForSize2(int index)
    {
        Vector3 vt = new Vector3(0, 0, 0);
        switch (index)
        {
            case 0:
                vt = new Vector3(-170f, 200, 0);
                break;
            case 1:
                vt = new Vector3(170f, 200, 0);
                break;
        }
        return vt;
    }

    private Vector3 getPostionForSize3(int index)
    {
        Vector3 vt = new Vector3(0, 0, 0);
        switch (index)
        {
            case 0:
                vt = new Vector3(-330f, 200, 0);
                break;
            case 1:
                vt = new Vector3(0f, 200, 0);
                break;
            case 2:
                vt = new Vector3(330f, 200, 0);
                break;
        }
        return vt;
    }

    private Vector3 getPostionForSize4(int index)
    {
        Vector3 vt = new Vector3(0, 0, 0);
        switch (index)
        {
            case 0:
                vt = new Vector3(-330f, 450, 0);
                break;
            case 1:
                vt = new Vector3(0f, 450, 0);
                break;
            case 2:
                vt = new Vector3(330f, 450, 0);
                break;
            case 3:
                vt = new Vector3(-330f, 0, 0);
                break;
            case 4:
                vt = new Vector3(0f, 0f, 0);
                break;
            case 5:
                vt = new Vector3(330f, 0f, 0);
                break;
        }
        return vt;
    }

    

    /// <summary>
    /// Here goContainer is the question picture itself, shown at double scale at (0, 200) under UIR
    /// and tinted through its "Image" child.
    /// </summary>
    private void CreateQuestion(ImageColor imageColor)
    {
        // POP-UP-QUESTIONIMAGECOLOR IAMGE
        goContainer = Instantiate(imageColor.image, new Vector3(0, 0, 0), transform.rotation) as GameObject;
        goContainer.transform.parent = UIR.transform;
        UISprite ui = goContainer.transform.FindChild("Image").GetComponent<UISprite>();
        goContainer.transform.localScale = new Vector3(2, 2, 1);
        goContainer.transform.localPosition = new Vector3(0, 200, 0);
        ui.color = ImageGUI.instance.imageColors[imageColor.colorIndex];
    }
    public void DestroyGUI()
    {
        Destroy(goContainer);
    }
    /// <summary>
    /// A virtual overload that takes ready-made objects and asks ResultControl for a final scale of
    /// 1.
    /// </summary>
    protected virtual void CreateAnswer(GameObject gobjResult, GameObject gobjOtherresult)
    {
        Vector3 finnalSizeScale = new Vector3(1, 1, 1);
        resultControl.handleCreateResult(gobjResult, gobjOtherresult, finnalSizeScale);
    }
    /// <summary>
    /// Only continue screens pass hasCallBack. ResultControl is handed callbakcFunction, which
    /// starts the reveal animation.
    /// </summary>
    protected void CreateAnswer(ImageColor imgColorResult, ImageColor imgColorOtherresult, bool hasCallBack = false)
    {
        if (hasCallBack)
        {
            resultControl.handleCreateResultImageColor(imgColorResult, imgColorOtherresult, new EventHandlerFunction(this.callbakcFunction));
        }
        else
        {
            resultControl.handleCreateResultImageColor(imgColorResult, imgColorOtherresult);
        }

    }
    /// <summary>
    /// imageIndex must be below imageTypes.Count. colorIndex is stored as it is and is used later
    /// to index imageColors.
    /// </summary>
    protected ImageColor GetImageColorBy(int imageIndex, int colorIndex)
    {
        ImageColor imgColor = new ImageColor();
        imgColor.image = ImageGUI.instance.imageTypes[imageIndex];
        imgColor.colorIndex = colorIndex;
        return imgColor;
    }

    public void callbakcFunction()
    {
        StartEffectAfterSelectQuestion();
    }
    /// <summary>
    /// Example: a TimeRotateAnswer of 0.5 and a TimeAnswerEffect of 1 turn qGo first. answerGO
    /// starts turning at 0.5 s, and handleChooseAnswer runs at 0.5 + 0.5 + 1 = 2.0 s.
    /// </summary>
    private void StartEffectAfterSelectQuestion()
    {
        float timeRotate = AnimationConfig.instance.TimeRotateAnswer;
        Quaternion toAngle = qGo.transform.rotation;
        toAngle.y = 1;
        TweenRotation.Begin(qGo, timeRotate, toAngle);
        float timeStark = timeRotate;
        com.briribex.Async.Call(() =>
        {
            RotateQuestGo(timeRotate);
        }, timeStark);
        timeStark = timeStark + timeRotate + AnimationConfig.instance.TimeAnswerEffect;
        com.briribex.Async.Call(() =>
        {
            resultControl.handleChooseAnswer();
        }, timeStark);
    }
    private void RotateQuestGo(float timeRotate)
    {
        Quaternion toAngle = Quaternion.LookRotation(new Vector3(0, 0, 0));
        TweenRotation.Begin(answerGO, timeRotate, toAngle);
    }
    /// <summary>
    /// Pulses the "Stroke" child between its current scale and Image_ScaleUp. The base scale is
    /// read before any tween changes it.
    /// </summary>
    private void StartEffectSameImage()
    {
        float TimeQuestFadeOut = AnimationConfig.instance.Image_FadeOut;
        float TimeQuestFadeIn = AnimationConfig.instance.Image_FadeIn;
        UISprite uiStroke = goContainer.transform.FindChild("Stroke").GetComponent<UISprite>();
        Color ColorQuestIn = uiStroke.color;
        Color ColorQuestFadeOut = AnimationConfig.instance.BoderColorFadeOut;
        Vector3 baseScale = uiStroke.gameObject.transform.localScale;
        Vector3 upScale = AnimationConfig.instance.Image_ScaleUp;
        FadeOutStroke(TimeQuestFadeOut, TimeQuestFadeIn, uiStroke, ColorQuestIn, ColorQuestFadeOut, baseScale, upScale);
    }
    /// <summary>
    /// Stops when goContainer or the sprite has been destroyed. Otherwise it schedules FadeInStroke
    /// for when the scale-up ends.
    /// </summary>
    private void FadeOutStroke(float timeFadeOut, float timeFadeIn, UISprite ui, Color colorIn, Color colorOut, Vector3 baseScale, Vector3 upScale)
    {
        if (goContainer == null || ui == null)
        {
            return;
        }
        TweenScale.Begin(ui.gameObject, timeFadeOut, upScale);
        com.briribex.Async.Call(() =>
        {
            FadeInStroke(timeFadeOut, timeFadeIn, ui, colorIn, colorOut, baseScale, upScale);
        }, timeFadeOut);
    }
    private void FadeInStroke(float timeFadeOut, float timeFadeIn, UISprite ui, Color colorIn, Color colorOut, Vector3 baseScale, Vector3 upScale)
    {
        if (goContainer == null || ui == null)
        {
            return;
        }
        TweenScale.Begin(ui.gameObject, timeFadeOut, baseScale);
        com.briribex.Async.Call(() =>
        {
            FadeOutStroke(timeFadeOut, timeFadeIn, ui, colorIn, colorOut, baseScale, upScale);
        }, timeFadeOut);
    }
    /// <summary>
    /// Pulses the "Image" child between its current scale and Color_ScaleDown, in the same way as
    /// the stroke effect.
    /// </summary>
    private void StartEffectSameColor(int colorIndex)
    {
        float TimeQuestFadeOut = AnimationConfig.instance.Image_FadeOut;
        float TimeQuestFadeIn = AnimationConfig.instance.Image_FadeIn;
        UISprite uiStroke = goContainer.transform.Find("Image").GetComponent<UISprite>();
        Color ColorQuestIn = uiStroke.color;
        Color ColorQuestFadeOut = AnimationConfig.instance.lstColor[colorIndex];
        Vector3 baseScale = uiStroke.gameObject.transform.localScale;
        Vector3 upScale = AnimationConfig.instance.Color_ScaleDown;
        FadeOutImage(TimeQuestFadeOut, TimeQuestFadeIn, uiStroke, ColorQuestIn, ColorQuestFadeOut, baseScale, upScale);
    }
    /// <summary>
    /// The scale-down half. It stops once goContainer or the sprite has been destroyed.
    /// </summary>
    private void FadeOutImage(float timeFadeOut, float timeFadeIn, UISprite ui, Color colorIn, Color colorOut, Vector3 baseScale, Vector3 downScale)
    {
        if (goContainer == null || ui == null)
        {
            return;
        }
        TweenScale.Begin(ui.gameObject, timeFadeOut, downScale);
        com.briribex.Async.Call(() =>
        {
            FadeInImage(timeFadeOut, timeFadeIn, ui, colorIn, colorOut, baseScale, downScale);
        }, timeFadeOut);
    }
    /// <summary>
    /// Returns to the base scale over timeFadeIn, then starts the next scale-down.
    /// </summary>
    private void FadeInImage(float timeFadeOut, float timeFadeIn, UISprite ui, Color colorIn, Color colorOut, Vector3 baseScale, Vector3 downScale)
    {
        if (goContainer == null || ui == null)
        {
            return;
        }
        TweenScale.Begin(ui.gameObject, timeFadeIn, baseScale);
        com.briribex.Async.Call(() =>
        {
            FadeOutImage(timeFadeOut, timeFadeIn, ui, colorIn, colorOut, baseScale, downScale);
        }, timeFadeIn);
    }

}
