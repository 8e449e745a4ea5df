/*
 * Keeps shared UI animation settings (colours, durations and scale targets) on one scene object
 * that persists across scene loads and is reached through the static instance field.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationConfig : MonoBehaviour {
    public static AnimationConfig instance;

    public Color BoderColorFadeOut;
    public Color ColorQuestFadeOut;

    public float Image_FadeIn = 0.3f;
    public float Image_FadeOut = 0.3f;
    public Vector3 Image_ScaleUp = new Vector3(1.3f, 1.3f, 1.3f);

    public float Color_FadeIn = 0.3f;
    public float Color_FadeOut = 0.3f;
    public Vector3 Color_ScaleDown = new Vector3(0.8f, 0.8f, 0.8f);
    public List<Color> lstColor = new List<Color>();

    public static float PopupFlyInTime = 0.3f;
    public static float PopupFlyOutTime = 0.3f;
    public float TimeContinueAppear = 0.3f;
    public float TimeQuestFadeOut = 0.15f;
    public float TimeQuestFadeIn = 0.15f;
    public float TimeRotateAnswer = 0.15f;
    public float TimeAnswerEffect = 0.3f;

    public Color ColorPuzzleFadeIn = Color.gray;
    public Color ColorPuzzleFadeOut = Color.white;

    void Awake() {
        // The first copy to wake persists and becomes instance; any later copy, such as one in a
        // reloaded scene, destroys its own game object at once.
        if (instance) {
            DestroyImmediate(gameObject);
        } else {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }



}
