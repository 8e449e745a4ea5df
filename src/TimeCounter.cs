/*
 * Wraps one persistent, endlessly repeating Async callback as a tick timer. Init creates it or
 * re-times it in a stopped state, so ticks begin only after Start, and count reads the ticks since
 * the last Start.
 */
using UnityEngine;

using com.briribex;

public class TimeCounter {

  private Callback m_cb;

  public TimeCounter(){}

  public TimeCounter Init(float p_everySeconds, System.Action p_onTick){
    if(m_cb == null)
      m_cb = Async.Call(p_onTick,p_everySeconds).Persist().Repeat(-1,p_everySeconds).Stop();
    else
      m_cb.Repeat(-1,p_everySeconds).Stop();
    return this;
  }

  public void Stop(){
    m_cb.Stop();
  }

  public void Start(){
    m_cb.Start();
  }

  public int count{
    get{return m_cb._count;}
  }

  public bool isCounting{
    get{return m_cb.isAlive;}
  }

}
