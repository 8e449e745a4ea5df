/*
 * Adds nothing to PopupTween; Popup.TweenOut finds it by type to run the exit move.
 */
using UnityEngine;

public class PopupTweenOut : PopupTween
{}
