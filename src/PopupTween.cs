/*
 * Moves Target, or this object, from StartPosition to DesPostion with iTween after TimeDelay and
 * over Time seconds, then has iTween call OnCompleteMethod on this object.
 */
using UnityEngine;
using System;

public class PopupTween : MonoBehaviour {

	public GameObject Target;
    public Vector3 StartPosition;
    public Vector3 DesPostion;
    public float TimeDelay;
	public float Time = 0;
	public string OnCompleteMethod;
    public bool IsLocal = true;
    public iTween.EaseType Type = iTween.EaseType.linear;

    public virtual void Init()
    {
        if (Target == null)
        {
            Target = this.transform.gameObject;
        }
        // Refresh snaps the target to the start first, so each Init replays the full move.
        Refresh();
        iTween.MoveTo(Target,
            iTween.Hash(
                "name","PopupTween",
                "position", DesPostion,
                "islocal", IsLocal,
				"delay", TimeDelay,
                "time", Time,
                "easetype", Type,
                "oncompletetarget", gameObject,
                "oncomplete", OnCompleteMethod));
    }

    public virtual void Refresh()
    {
        Target.transform.localPosition = StartPosition;
     }
}
