/*
 * A popup whose close button hides it, but only between the end of its tween-in and the start of
 * its tween-out.
 */
using UnityEngine;

public class ComingSoonPopup : Popup
{
    public UIButton CloseButton;

    /// <summary>
    /// Starts true so clicks are ignored until TweenInComplete clears it; TweenOut sets it again so
    /// repeated clicks do not restart the exit.
    /// </summary>
    private bool isClosing = true;

    public override void Show(object data = null)
    {
        if (CloseButton != null) {
            UIEventListener.Get(CloseButton.gameObject).onClick -= HandleClose;
            UIEventListener.Get(CloseButton.gameObject).onClick += HandleClose;
        }

        base.Show(data);
    }

    void HandleClickButtonClose(GameObject go)
    {

    }

    void HandleClose(GameObject go)
    {
        if (isClosing) return;

        Hide();
    }

    public override void TweenInComplete()
    {
        base.TweenInComplete();
        isClosing = false;
    }

    public override void TweenOut()
    {
        isClosing = true;
        base.TweenOut();
    }
}
