/*
 * Fills the attached NGUI popup list with the names of the localization language assets,
 * preselects the current language, and switches the language whenever the popup selection changes.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    void Start()
    {
        mList = GetComponent<UIPopupList>();

        if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
        {
            mList.items.Clear();
            for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
            {
                TextAsset ta = Localization.instance.languages[i];
                if (ta != null) mList.items.Add(ta.name);
            }
            mList.value = Localization.instance.currentLanguage;
        }

        EventDelegate.Add(mList.onChange, OnChange);
    }

    void OnChange()
    {
        if (Localization.instance != null)
        {
            // UIPopupList.current is the popup raising this change, so its value is the chosen
            // language name.
            Localization.instance.currentLanguage = UIPopupList.current.value;
        }
    }
}
