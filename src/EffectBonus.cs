/*
 * Plays a short bonus badge. On Start it places itself, picks the sprite matching score, and runs
 * a timed pop, fade and self-destruct. score must be set before Start runs.
 */
using UnityEngine;
using com.briribex;

public class EffectBonus : MonoBehaviour
{

    [HideInInspector]
    public int score;
	// Use this for initialization
	void Start ()
    {
        transform.localPosition = new Vector3(0, -270, 0);
        transform.localScale = new Vector3(3, 3, 1);
        UpdateImage();
        StartAnimation();
	}

    private void UpdateImage()
    {
        string imageName = string.Empty;
        // Only the three Config score constants have sprites; any other score leaves an empty
        // sprite name.
        switch (score)
        {
            case Config.ScoreAmazing:
                imageName = Texturekeys.AMAZING_SCORE;
                break;
            case Config.ScoreExcellence:
                imageName = Texturekeys.EXCELLENCE_SCORE;
                break;
            case Config.ScoreGood:
                imageName = Texturekeys.GOOD_SCORE;
                break;
        }

        UISprite ui = gameObject.GetComponent<UISprite>();
        ui.spriteName = imageName;
        ui.MakePixelPerfect();
    }

    private void StartAnimation()
    {

        // Timeline: grow to 4 over 0.07 s; at 0.07 s shrink to 2 over 0.13 s; at 0.20 s tween
        // alpha to 1 over 0.05 s; at 0.50 s destroy the object.
        ScaleTo(4,0.07f);

        float time = 0.07f;

        Async.Call(delegate() {
            ScaleTo(2,0.13f);}, time);
        time += 0.13f;

        Async.Call(delegate() {
            FadeTo(1,0.05f);
        },time);
        time += 0.3f;

        Async.Call(delegate() {
            OnCompleteAnimation();
        },time);
    }
    private void ScaleTo(float scaleRate, float time)
    {
        TweenScale.Begin(gameObject, time, new Vector3(scaleRate, scaleRate, scaleRate));
    }

    private void FadeTo(float alpha,float time)
    {
        TweenAlpha.Begin(gameObject, time, alpha);
    }


    private void OnCompleteAnimation()
    {
        Destroy(gameObject);
    }
}
