// Stands in for NGUI's tweens, SpringPanel and UICenterOnChild: each moves its value over simulated frames.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// Only four easing methods here; NGUI's Method also has BounceIn and BounceOut.
    /// </summary>
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method = Method.Linear;
    public float duration = 1f;
    float elapsed;

    protected abstract void Sample(float factor);

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        Sample(Ease(t));
        // Plays once and switches off; NGUI's tweens also have a start delay and Loop and PingPong
        // styles, which this stub lacks.
        if (t >= 1f) enabled = false;
    }

    float Ease(float t)
    {
        switch (method)
        {
            case Method.EaseIn: return t * t;
            case Method.EaseOut: return 1 - (1 - t) * (1 - t);
            case Method.EaseInOut: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            default: return t;
        }
    }

    /// <summary>The object's tween of this kind, added where it has none.</summary>
    protected static T Get<T>(GameObject go) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        return tween != null ? tween : go.AddComponent<T>();
    }

    /// <summary>Restarts the tween, whose from and to are set, over the duration.</summary>
    protected static T Begin<T>(T tween, float duration) where T : UITweener
    {
        tween.duration = duration;
        tween.elapsed = 0;
        tween.method = Method.Linear;
        tween.enabled = true;
        if (duration <= 0) { tween.Sample(1f); tween.enabled = false; }
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Get<TweenScale>(go);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return Begin(tween, duration);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Get<TweenPosition>(go);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return Begin(tween, duration);
    }
}

public class TweenRotation : UITweener
{
    public Quaternion from, to;
    protected override void Sample(float f) { transform.localRotation = Quaternion.Slerp(from, to, f); }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation tween = Get<TweenRotation>(go);
        tween.from = go.transform.localRotation;
        tween.to = rot;
        return Begin(tween, duration);
    }
}

/// <summary>Acts on the colour of the object's widget.</summary>
public class TweenColor : UITweener
{
    public Color from, to;
    protected override void Sample(float f) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = Color.Lerp(from, to, f); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = Get<TweenColor>(go);
        UIWidget w = go.GetComponent<UIWidget>();
        tween.from = w != null ? w.color : Color.white;
        tween.to = color;
        return Begin(tween, duration);
    }
}

/// <summary>Acts on the alpha of the object's widget.</summary>
public class TweenAlpha : UITweener
{
    public float from, to;
    protected override void Sample(float f) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = from + (to - from) * f; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Get<TweenAlpha>(go);
        UIWidget w = go.GetComponent<UIWidget>();
        tween.from = w != null ? w.alpha : 1f;
        tween.to = alpha;
        return Begin(tween, duration);
    }
}

/// <summary>Springs its object's local position to the target, then calls onFinished.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        float step = 1f - Mathf.Exp(-strength * Time.deltaTime);
        Vector3 next = Vector3.Lerp(transform.localPosition, target, step);
        if ((next - target).magnitude < 0.5f)
        {
            next = target;
            enabled = false;
        }
        // Moves only the transform; NGUI's SpringPanel also shifts the panel's clip offset by the
        // same amount.
        transform.localPosition = next;
        if (!enabled && onFinished != null) onFinished();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Centres the scroll view above it on one of its children.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;
    public GameObject centeredObject { get; private set; }

    /// <summary>Moves the scroll view so the child sits at its centre, then runs onFinished.</summary>
    public void CenterOn(Transform target)
    {
        Transform view = transform;
        while (view != null && view.GetComponent<UIScrollView>() == null) view = view.parent;
        if (view != null)
        {
            Vector3 offset = view.InverseTransformPoint(target.position);
            // Jumps the view at once and calls onFinished straight away; NGUI springs it there
            // over frames with SpringPanel and calls onFinished when the spring settles.
            view.localPosition -= Vector3.Scale(view.localScale, offset);
            SpringPanel spring = view.GetComponent<SpringPanel>();
            if (spring != null) spring.enabled = false;
        }
        centeredObject = target.gameObject;
        if (onFinished != null) onFinished();
    }
}
