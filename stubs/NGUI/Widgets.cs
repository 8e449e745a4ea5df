// Stands in for NGUI's widgets: their state is kept in serialized fields so that clones keep it; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;
    [SerializeField] int mDepth;
    [SerializeField] Color mColor = Color.white;
    [SerializeField] Pivot mPivot = Pivot.Center;

    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public Color color { get { return mColor; } set { mColor = value; } }
    public float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    /// <summary>Snaps the widget to whole pixels; there is no atlas, so the size stays as it is.</summary>
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

/// <summary>
/// Empty here; NGUI's UIButton tints its target on hover and press and runs its onClick delegates.
/// </summary>
public class UIButton : MonoBehaviour { }

public class UIPlayAnimation : MonoBehaviour { }

/// <summary>
/// Empty here, with no dragging or clipping; it only marks the view that UICenterOnChild looks for.
/// </summary>
public class UIScrollView : MonoBehaviour { }

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

/// <summary>A check box: a click flips it, and each change runs onChange with current set to it.</summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    /// <summary>
    /// There is no group here, so toggles never switch each other off; in NGUI, toggles that share
    /// a group act as radio buttons.
    /// </summary>
    [SerializeField] bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value) return;
            mIsActive = value;
            UIToggle previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }
}

/// <summary>Forwards the OnClick and OnPress messages of its object to the delegates.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    /// <summary>
    /// Only click and press are forwarded; NGUI's listener also has hover, select, drag, drop,
    /// scroll and key delegates.
    /// </summary>
    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;

    public EventDelegate(Callback callback) { this.callback = callback; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray()) del.callback();
    }
}

/// <summary>A drop-down list: a click opens a child object per item, and a click on an item selects it.</summary>
public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mSelectedItem;
    GameObject mChild;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    void OnClick()
    {
        if (mChild != null) { Destroy(mChild); mChild = null; return; }
        mChild = new GameObject("Drop-down List");
        mChild.transform.parent = transform;
        mChild.transform.localPosition = Vector3.zero;
        foreach (string item in items)
        {
            var label = new GameObject(item).AddComponent<UILabel>();
            label.text = item;
            label.transform.parent = mChild.transform;
            label.transform.localPosition = new Vector3(0, -60 * mChild.transform.childCount, 0);
            string chosen = item;
            UIEventListener.Get(label.gameObject).onClick = go => { value = chosen; Destroy(mChild); mChild = null; };
        }
    }
}

/// <summary>Picks the current language among the language files it holds, remembered in PlayerPrefs.</summary>
public class Localization : MonoBehaviour
{
    public static Localization instance;
    public TextAsset[] languages;
    string mLanguage;

    void Awake() { if (instance == null) instance = this; }

    public string currentLanguage
    {
        get
        {
            if (string.IsNullOrEmpty(mLanguage))
            {
                string saved = PlayerPrefs.GetString("Language", languages != null && languages.Length > 0 ? languages[0].name : "");
                mLanguage = Has(saved) ? saved : (languages != null && languages.Length > 0 ? languages[0].name : saved);
            }
            return mLanguage;
        }
        set
        {
            if (!Has(value) || mLanguage == value) return;
            // Records the name only; NGUI's Localization also loads the chosen file's strings and
            // tells localized labels to refresh.
            mLanguage = value;
            PlayerPrefs.SetString("Language", value);
        }
    }

    bool Has(string name)
    {
        if (languages == null) return false;
        foreach (TextAsset language in languages) if (language != null && language.name == name) return true;
        return false;
    }
}
