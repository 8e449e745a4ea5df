/*
 * Runs delayed and repeating callbacks against BehaviourX.realTime. Call registers a Callback in a
 * shared queue, optionally under an id, so a second Call with the same id reuses and restarts it.
 * Setting Dirty hooks Update into BehaviourX's per-frame event. Update sorts alive items by due
 * time, fires the due ones and drops dead ones unless they are persistent, then unhooks itself
 * once the queue is empty. The Kill methods remove non-persistent items from both the queue and
 * the id map.
 */
using UnityEngine;

using System.Collections.Generic;

namespace com.briribex {

public static class Async {

  /// <summary>
  /// These are set to the firing callback's data and count just before it runs, so the action can
  /// read them.
  /// </summary>
  public static object                tempData;
  public static int                    counter;
  
  private  static bool                   _dirty;
  internal static List<Callback>        _queue;
  internal static Dictionary<string,Callback>   _idMap;

  /// <summary>
  /// The listener is added only on a false-to-true change with items queued. Adding it twice is
  /// harmless because BehaviourX removes a handler before adding it.
  /// </summary>
  internal static bool Dirty{
    get{
      return _dirty;
    }
    set{
      if(!_dirty && value && _queue != null && _queue.Count>0 )
        BehaviourX.AddEveryFrameListener(Update);
      _dirty = value;
    }
  }
  
  internal static void Update(){
    if(_queue == null || _queue.Count == 0){
      Dirty = false;
      BehaviourX.RemoveEveryFrameListener(Update);
      return;
    }
    
    if(_dirty)
      _queue.Sort((p_item1,p_item2)=>p_item1.isAlive != p_item2.isAlive ? (p_item1.isAlive ? -1 : 1) : ( p_item1._time < p_item2._time ? -1 : 1 ));

    bool pendingRemove = false;
    for(int i=0; i<_queue.Count; i++){
      Callback item = _queue[i];
      // Dead items are sorted after every alive one, so a future alive item does not end the
      // pass before they are cleaned up.
      if(item.isAlive && item._time > BehaviourX.realTime)
        continue;

      // Each firing advances the due time by _delay from the scheduled time, not from the current
      // time. Setting Dirty makes the next pass re-sort. For example, Repeat(2, 1) started at 10
      // fires at 10, 11 and 12; after that _count is 3, which is greater than 2, so the item is
      // dead.
      if(item.isAlive){
        item._count++;
        item._time += item._delay;
        Dirty = true;
        tempData = item._tempData;
        counter = item._count;
        if(item._callback!=null)
          item._callback();
      }else{
        // Dead persistent items stay queued with _die set so they can be restarted. Other dead
        // items are nulled now and removed after the loop, so indexes stay valid during it.
        item._die = true;
        if(!item._persist){
          if(!string.IsNullOrEmpty(item._id) && _idMap.ContainsKey(item._id))
            _idMap.Remove(item._id);
          _queue[i] = null;
          pendingRemove = true;
        }
      }
    }

    if(pendingRemove)
      _queue.RemoveAll((p_item)=>p_item == null);
  }

  public static Callback Call(System.Action p_action, float p_delay = 0, string p_id = null, object p_tempData = null){
    if(_queue == null)
      _queue = new List<Callback>();
    if(_idMap == null)
      _idMap = new Dictionary<string,Callback>();

    bool hasId = !string.IsNullOrEmpty(p_id);
    bool existsId = hasId && _idMap.ContainsKey(p_id);
    // A known id returns the existing callback, whose action, data and start time are replaced.
    // This keeps the queue from holding two entries for one id.
    Callback cb = !existsId ? new Callback {_id = p_id} : _idMap[p_id];
    if(!existsId){
      if(hasId)
        _idMap.Add(p_id,cb);
      _queue.Add(cb);
    }
    Dirty = true;
    cb.SetAction(p_action,p_tempData).Start(p_delay);
    return cb;
  }

  public static void KillAllCalls(){
    if(_queue == null || _queue.Count == 0)
      return;

    bool pendingRemove = false;
    for(int i=0; i<_queue.Count; i++){
      Callback item = _queue[i];
      if(item._persist)
        continue;

      _queue[i] = null;
      pendingRemove = true;
      if(!string.IsNullOrEmpty(item._id) && _idMap.ContainsKey(item._id))
        _idMap.Remove(item._id);
    }

    if(pendingRemove)
      _queue.RemoveAll((p_item)=>p_item == null);
  }

  public static void KillCallById(string p_id){
    if(p_id == null || _idMap == null || !_idMap.ContainsKey(p_id))
      return;
    Callback cb = _idMap[p_id];
    // Persistent callbacks ignore kill requests by id and are left in place.
    if(cb._persist)
      return;
    _idMap.Remove(p_id);
    if(_queue != null && _queue.Contains(cb))
      _queue.Remove(cb);
  }
  
  public static void KillCallByGroup(string p_group){
    if(p_group == null || _queue == null)
      return;
    // The matches are collected first because removing from _queue while iterating it would fail.
    List<Callback> toKill = _queue.FindAll((p_item)=>p_item._group == p_group && !p_item._persist);
    foreach(Callback item in toKill){
      if(item._id != null)
        _idMap.Remove(item._id);
      _queue.Remove(item);
    }
  }

}

public class Callback {

  internal string           _id;
  internal string           _group;

  internal bool             _die;
  internal bool             _persist;
  internal System.Action    _callback;
  internal object           _tempData;

  internal float            _time;
  internal float            _delay;
  internal float            _repeat;

  internal int              _count;

  public Callback()
  {}

  public Callback Id(string p_id){
    // A stopped or expired non-persistent callback is dropped from the queue by Update, so these
    // setters only log a warning and return it unchanged.
    if(_die && !_persist)
      return returnDie();
    Dictionary<string,Callback> idMap = Async._idMap;
    if(_id == p_id || idMap == null)
      return this;
    if(_id != null && idMap.ContainsKey(_id))
      idMap.Remove(_id);
    // If another callback already owns p_id, this one takes over the map entry, and the other
    // stays queued with no id entry pointing to it.
    if(p_id != null){
      if(idMap.ContainsKey(p_id))
        idMap[p_id] = this;
      else
        idMap.Add(p_id,this);
    }
    _id = p_id;
    return this;
  }

  public Callback Group(string p_group){
    if(_die && !_persist)
      return returnDie();
    _group = p_group;
    return this;
  }
  
  public Callback Persist(bool p_value = true){
    _persist = p_value;
    return this;
  }

  internal Callback SetAction(System.Action p_action, object p_tempData){
    if(_die && !_persist)
      return returnDie();
    _callback = p_action;
    _tempData = p_tempData;
    return this;
  }
  
  public Callback Start(float p_delay = 0){
    if(_die && !_persist)
      return returnDie();
    _die = false;
    _time = BehaviourX.realTime + p_delay;
    _count = 0;
    Async.Dirty = true;
    return this;
  }
  
  public Callback Repeat(int p_repeat, float p_repeatDelay = 0){
    if(_die && !_persist)
      return returnDie();
    _repeat = p_repeat;
    _delay = p_repeatDelay;
    return this;
  }

  /// <summary>
  /// Stop only marks the item dead. Update drops it on its next pass unless it is persistent.
  /// </summary>
  public Callback Stop(){
    _die = true;
    _count = 0;
    return this;
  }

  public bool isAlive{
    get{
      // A negative _repeat repeats forever. Otherwise the item lives while _count <= _repeat, so
      // Repeat(n) gives n+1 firings.
      return !_die && (_repeat < 0 || _count<=_repeat);
    }
  }

  private Callback returnDie(){
    Debug.LogWarning("Callback is die, consider make it persitent by calling MakePersistent() before being destroyed");
    return this;
  }

}

}
