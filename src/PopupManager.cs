/*
 * Keeps one persistent popup registry. The first manager survives scene loads and maps each
 * child's name to its Popup component, while any later copy destroys itself. ListPopupShowing
 * works as a stack, so the last popup shown is the current one for HideCurrentPopup and
 * GetCurrentPopup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopupManager : MonoBehaviour {

    public static PopupManager Api;
    public Dictionary<string, Popup> ListPopup;
    public List<Popup> ListPopupShowing;

    void Awake()
    { 
        if (Api)
        {
            // A second manager destroys itself and looks for no popups.
            DestroyImmediate(this.gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            Api = this;
        }
        FindAllChild();
	}

    void Start()
    {
        // Created in Start, after Awake has filled ListPopup.
        ListPopupShowing = new List<Popup>();
    }

    public void ShowPopup(string popupName,object data = null)
    {
        ShowPopup(popupName, true,data);
    }

    public void ShowPopup(string popupName, bool hideAllPopup, object data = null)
    {
        // Unknown names only log a warning and show nothing.
        if (!ListPopup.ContainsKey(popupName))
        {
            Debug.LogWarning("not exists popup with name: " + popupName);
            return;
        }

        // With hideAllPopup, every showing popup starts hiding and the list is emptied before the
        // new popup is added.
        if (hideAllPopup)
        {
            foreach (var p in ListPopupShowing)
            {
                p.Hide();
            }
            ListPopupShowing.Clear();
        }
        Popup p1 = ListPopup[popupName];
        p1.Show(data);
        ListPopupShowing.Add(p1);
    }

    public void HideCurrentPopup()
    {
        int count = ListPopupShowing.Count;
        if(count > 0)
        {
            Popup p = ListPopupShowing[count -1];
            HidePopup(p);
        }
    }

    public Popup GetCurrentPopup()
    {
        Popup re = null;
        int count = ListPopupShowing.Count;
        if (count > 0)
        {
            re = ListPopupShowing[count - 1];
        }
        return re;
    }

    public void HidePopup(Popup p)
    {
        // Popups not in the list are ignored, so hiding one a second time has no effect.
        if (ListPopupShowing.Contains(p))
        {
            p.Hide();
            ListPopupShowing.Remove(p);
        }
    }

    public bool HasPopup()
    {
        return ListPopupShowing.Count > 0;
    }

	public void FindAllChild()
    {
        ListPopup = new Dictionary<string, Popup>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child == null) continue;
            Popup w = child.GetComponent<Popup>();
            if (w == null) continue;
            // Dictionary.Add throws if two children share a name.
            ListPopup.Add(child.name, w);
        }
    }
}
