/*
 * Base popup: Show activates the object and starts the PopupTweenIn move, and Hide starts the
 * PopupTweenOut move. When each move ends, iTween calls TweenInComplete or TweenOutComplete by
 * name, and TweenOutComplete deactivates the object.
 */
using UnityEngine;

public class Popup : MonoBehaviour {

    /// <summary>
    /// These names must match child object names under PopupManager, which keys its popups by child
    /// name.
    /// </summary>
    public static string POPUP_COMING_SOON = "PopupComingSoon";
    public static string POPUP_PASS = "PopupPass";
    public static string POPUP_FAIL = "PopupFail";
    public static string POPUP_GAME_OVER = "PopupGameOver";
    public static string POPUP_SETTTING = "PopupSetting";
    public static string POPUP_CHART = "PopupChart";
    public static string POPUP_LOADING = "PopupLoading";

    public virtual void Show(object data = null)
    {
        this.gameObject.SetActive(true);
        TweenIn();
    }

    public virtual void Hide()
    {
        TweenOut();
    }

    public void TweenIn()
    {
        PopupTweenIn scaleIn = this.transform.GetComponent<PopupTweenIn>();
        if (scaleIn != null)
        {
            gameObject.SetActive(true);
            // The string must match the method name, which iTween calls on this object when the
            // move ends.
            scaleIn.OnCompleteMethod = "TweenInComplete";
            scaleIn.Time = AnimationConfig.PopupFlyInTime;
            scaleIn.Init();
        }
    }

    public virtual void TweenOut()
    {
        // Without a PopupTweenOut component, Hide starts no move and the popup stays active.
        PopupTweenOut scaleOut = this.transform.GetComponent<PopupTweenOut>();
        if (scaleOut != null)
        {
            scaleOut.OnCompleteMethod = "TweenOutComplete";
            scaleOut.Time = AnimationConfig.PopupFlyOutTime;
            scaleOut.Init();
        }
    }

    public virtual void TweenInComplete()
    {

    }

    public virtual void TweenOutComplete()
    {
        this.gameObject.SetActive(false);
    }
}
