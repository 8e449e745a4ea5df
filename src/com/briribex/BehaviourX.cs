/*
 * Keeps one hidden MonoBehaviour that survives scene loads and publishes Time.time and
 * Time.realtimeSinceStartup as static values each frame. It also fans out per-frame, per-second
 * and screen-resize events to static subscribers. The object is created by the first Add listener
 * call, and a second instance destroys its own component in Awake. Log and Warn forward to
 * optional injected handlers and do nothing when none is set. Their generic forms pass a value
 * through, so a caller can log and return in one expression.
 */
using System;
using UnityEngine;

namespace com.briribex {

public class BehaviourX : MonoBehaviour {

  private static BehaviourX _api;
  public  static float time {get;private set;}
  public  static float realTime {get;private set;}

  private static System.Action<string>      _logger;
  private static System.Action<string>      _warner;

  private int               m_lastSecond;
  private System.Action     m_onEveryFrame;
  private System.Action     m_onEverySecond;
  private System.Action     m_onScreenResize;
  private int               m_screenH;
  private int               m_screenW;

  internal static void Initialize(){
    time = 0;
    realTime = 0;
    if(_api == null)
      _api = new GameObject {name = "UnityX", hideFlags = HideFlags.NotEditable}.AddComponent<BehaviourX>();
  }
    
  public static void SetLogger(System.Action<string> p_logger){
    _logger = p_logger;
  }

  public static void SetWarnner(System.Action<string> p_warnner){
    _warner = p_warnner;
  }

  public static void Log(string p_message){
    if(_logger != null)
      _logger(p_message);
  }

  public static void Warn(string p_message){
    if(_warner != null)
      _warner(p_message);
  }

  public static T Log<T>(string p_message, T p_returnVal = default(T)){
    if(_logger != null)
      _logger(p_message);
    return p_returnVal;
  }

  public static T Warn<T>(string p_message,T p_returnVal = default(T)){
    if(_warner != null)
      _warner(p_message);
    return p_returnVal;
  }

  public static void AddEveryFrameListener(System.Action p_onEveryFrame){
    if(_api == null)
      Initialize();
    // Removing before adding makes registration idempotent, so a handler added twice still runs
    // once per event.
    _api.m_onEveryFrame -= p_onEveryFrame;    
    _api.m_onEveryFrame += p_onEveryFrame;
  }
    
  public static void AddEverySecondListener(System.Action p_onEverySecond){
    if(_api == null)
      Initialize();
    _api.m_onEverySecond -= p_onEverySecond;    
    _api.m_onEverySecond += p_onEverySecond;
  }

  public static void AddScreenResizeListener(System.Action p_onResize){
    if(_api == null)
      Initialize();
    _api.m_onScreenResize -= p_onResize;    
    _api.m_onScreenResize += p_onResize;
  }

  /// <summary>
  /// The null check only guards against an unset event; removing an unknown handler changes
  /// nothing.
  /// </summary>
  public static void RemoveEveryFrameListener(System.Action p_action){
    if(_api != null && _api.m_onEveryFrame != null)
      _api.m_onEveryFrame -= p_action;
  }

  public static void RemoveEverySecondListener(System.Action p_action){
    if(_api != null && _api.m_onEverySecond != null)
      _api.m_onEverySecond -= p_action;
  }

  public static void RemoveScreenResizeListener(System.Action p_onResize){
    if(_api != null && _api.m_onScreenResize != null)
      _api.m_onScreenResize -= p_onResize;
  }

  void Awake(){
    if(_api != null){
      Debug.LogWarning("There should be only 1 instance of UnityX - Destroying the new one");
      // Destroy(this) removes only this component and leaves its GameObject in place.
      Destroy(this);
      return;
    }
    // Given a component, DontDestroyOnLoad keeps its GameObject alive across scene loads.
    DontDestroyOnLoad(this);
    _api = this;
  }
  
  void Update(){
    time = Time.time;
    realTime = Time.realtimeSinceStartup;
    
    // m_lastSecond advances by at most one per frame, so after a long frame the per-second event
    // catches up over the following frames. For example, at time 3.5 with m_lastSecond 0 it fires
    // once and leaves m_lastSecond at 1.
    if(time-m_lastSecond>1){
      m_lastSecond++;
      if(m_onEverySecond!=null)
        m_onEverySecond();
    }

    if(m_onEveryFrame!=null)
        m_onEveryFrame();

    // The stored sizes start at 0, so the first Update always fires the resize event with the
    // initial screen size.
    if(Screen.width != m_screenW || Screen.height != m_screenH){
      m_screenW = Screen.width;
      m_screenH = Screen.height;
      if(m_onScreenResize!=null)
        m_onScreenResize();
    }
  }

}

}
