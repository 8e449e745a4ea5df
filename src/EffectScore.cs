/*
 * Floats a score effect up 500 units from y 350 over 0.4 s with ease-out, shrinks it to 0.1 over
 * 0.15 s, then reports to resultControl and destroys itself, 0.55 s in all. resultControl must be
 * assigned before then.
 */
using UnityEngine;
using com.briribex;

public class EffectScore : MonoBehaviour
{
    [HideInInspector]
    public ResultControl resultControl;
	
	void Start ()
    {

        transform.localPosition = new Vector3(0, 350, 0);

	    // A zero delay still defers the move to Async.Call rather than starting it inside Start.
	    Async.Call(delegate() {MoveObject();},0);
	}

    private void MoveObject()
    {
        (TweenPosition.Begin(gameObject, 0.4f, transform.localPosition + new Vector3(0, 500, 0))).method = UITweener.Method.EaseOut;
        Async.Call(delegate() { ScaleObject(); }, 0.4f);
    }

    private void ScaleObject()
    {
        TweenScale.Begin(gameObject, 0.15f, new Vector3(0.1f, 0.1f, 0.1f));
        Async.Call(delegate() { OnCompleteAimation(); }, 0.15f);
    }

    private void OnCompleteAimation()
    {
        resultControl.FisnishEffScore();
        Destroy(gameObject);
    }
}
