// Stands in for the iTween plug-in: MoveTo moves an object after its delay over its time, then sends oncomplete to oncompletetarget.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad }

    Hashtable args;
    Vector3 start, target;
    bool isLocal, moving;
    float delay, time, elapsed;
    EaseType easeType;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        for (iTween running = target.GetComponent<iTween>(); running != null; running = target.GetComponent<iTween>())
            DestroyImmediate(running);
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.target = (Vector3)args["position"];
        tween.isLocal = args["islocal"] is bool local && local;
        // Only float values are read here; iTween also takes an int or double delay and time,
        // which here fall back to the defaults.
        tween.delay = args["delay"] is float d ? d : 0f;
        tween.time = args["time"] is float t ? t : 1f;
        tween.easeType = args["easetype"] is EaseType e ? e : EaseType.easeOutQuad;
    }

    void Update()
    {
        if (delay > 0) { delay -= Time.deltaTime; return; }
        if (!moving) { moving = true; start = Position; }
        elapsed += Time.deltaTime;
        float f = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
        Position = Vector3.Lerp(start, target, Ease(f));
        if (f < 1f) return;
        Destroy(this);
        // Without oncompletetarget nothing is sent; iTween itself sends oncomplete to the moving
        // object by default.
        if (args["oncompletetarget"] is GameObject receiver && args["oncomplete"] is string method && receiver)
            receiver.SendMessage(method);
    }

    Vector3 Position
    {
        get { return isLocal ? transform.localPosition : transform.position; }
        set { if (isLocal) transform.localPosition = value; else transform.position = value; }
    }

    float Ease(float t)
    {
        switch (easeType)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return 1 - (1 - t) * (1 - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            default: return t;
        }
    }
}
