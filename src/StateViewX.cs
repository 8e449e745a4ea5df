/*
 * Switches a set of child views so that at most one is shown at a time, keyed by child object
 * name. StateView collects its direct BaseView children the first time SetState runs. Each state
 * change then hides the old view and shows the new one through overridable hooks. An optional
 * "fader" child is toggled when moving from no view to a view or back. Each view gets a back
 * reference to the StateView and the data passed with its state.
 */
using com.briribex;

using System.Collections.Generic;
using UnityEngine;

public abstract class StateView : MonoBehaviour {
  
  protected Dictionary<string, BaseView>    m_dict;
  protected GameObject                      m_fader;

  public float          hideDelay;
  public float          hideTime = 1.0f;
  public float          showDelay;
  public float          showTime = 1.0f;
  
  protected string      m_state;
  protected object      m_stateData;
  
  protected void Init(){
    m_dict = new Dictionary<string, BaseView>();
    // Only direct children are scanned. A child without a BaseView named "fader" becomes the
    // fader, and other such children are skipped.
    foreach(Transform t in transform){
      BaseView bv = t.GetComponent<BaseView>();
      if(bv==null){
        if(m_fader == null && t.name == "fader")
          m_fader = t.gameObject;
        continue;
      }
      if(m_dict.ContainsKey(bv.name))
        Debug.LogWarning("StateView<" + name + "> Error :: Duplicated children with the same name <" + bv.name + ">");
      else{
        bv.sv = this;
        m_dict.Add(bv.name,bv);
      }
    }
  }
    
  public string state{
    get{return m_state;}
    set{SetState(value);}
  }
  
  public BaseView view{
    get{
      return m_dict != null && !string.IsNullOrEmpty(m_state) && m_dict.ContainsKey(m_state) ? m_dict[m_state] : null;
    }
  }
  
  public T stateData<T>(){
    return (T)m_stateData;
  }

  public void SetState(string value, object state_data = null){
    if(m_dict == null)
      Init();
    // an asterisk means ignore this change
    if(value == "*")
      return;
    // Setting the same non-empty state again is refused. Repeating null or empty still goes
    // through, with nothing to hide or show.
    if(m_state==value && !string.IsNullOrEmpty(m_state)){
      Debug.LogWarning("StateView.state is already set to <"+ m_state + ">");
      return;
    }
    // An unknown name falls back to null, so the current view is hidden and nothing is shown.
    if(!string.IsNullOrEmpty(value) && !m_dict.ContainsKey(value)){
      Debug.LogWarning("StateView error : state <" + value + "> does not exist");
      value = null;
    }
    
    BaseView hideView = string.IsNullOrEmpty(m_state) ? null : m_dict[m_state];
    BaseView showView = string.IsNullOrEmpty(value) ? null : m_dict[value];
    m_state = value;
    if(showView!=null)
      showView.stateData = state_data;
    
    Animate(hideView,showView);

    // The fader changes only when exactly one side is null. For example, "menu" to "game" leaves
    // it alone, while "menu" to null hides it.
    if(m_fader!=null && ( (showView == null && hideView!=null)||(showView != null && hideView==null))){
      AnimateFader(showView!=null);
    }
  }

  protected virtual void AnimateFader(bool p_visible){
    m_fader.SetActive(p_visible);
  }

  protected virtual void SetVisbile(GameObject go,bool value){
    if(go!=null)
      go.SetActive(value);
  }
  
  /// <summary>
  /// The hide sequence finishes before the show sequence starts, and each is wrapped by its before
  /// and after hooks.
  /// </summary>
  protected virtual void Animate(BaseView p_hideView, BaseView p_showView){
    
    if(p_hideView!=null){
      p_hideView.OnBeforeHide();
      SetVisbile(p_hideView.gameObject,false);
      p_hideView.OnAfterHide();
    }
		
    if(p_showView!=null){
      p_showView.OnBeforeShow();
      SetVisbile(p_showView.gameObject,true);
      p_showView.OnAfterShow();
    }
  }

}

public abstract class BaseView : MonoBehaviour {

  [HideInInspector]
  public StateView   sv;

  internal object           stateData;
  
  public virtual void OnBeforeShow(){}
  public virtual void OnAfterShow(){}
  public virtual void OnBeforeHide(){}
  public virtual void OnAfterHide(){}

  public T StateData<T>(){
    return (T)stateData;
  }
  
}
