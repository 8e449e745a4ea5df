/*
 * Plays the move once at Start when IsPlayOnStart is set; otherwise it waits for Popup.TweenIn.
 */
using UnityEngine;

public class PopupTweenIn : PopupTween {

    public bool IsPlayOnStart = false;

    void Start()
    {
        if (IsPlayOnStart)
        {
            Init();
        }
    }
}
