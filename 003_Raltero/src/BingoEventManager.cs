/*
 * Delivers named bingo events to handler delegates that are registered per event name. Delivery is
 * either immediate through TriggerEvent or deferred through QueueEvent, whose queue FixedUpdate
 * drains. Listeners register with AddListener under the string from GetName(). An event then goes
 * to that name's handlers in registration order until one of them returns true. Awake creates both
 * tables, and OnDestroy empties them together with any pending events.
 */
using System.Collections;
using UnityEngine;

public class BingoEventManager : SceneSingleton<BingoEventManager> {
  protected BingoEventManager() {
  }

  // SCENE QUEUE SETTINGS
  public bool LimitQueueProcesing;
  public float QueueProcessTime;

  private static BingoEventManager _instance;

  // LISTENERS
  Hashtable m_listenerTable;

  // EVENT HANDLING
  Queue m_eventQueue;

  /// <summary>
  /// Both tables are created here, so AddListener, TriggerEvent or QueueEvent reached before this
  /// Awake runs would find null tables.
  /// </summary>
  protected override void Awake() {
    base.Awake();
    m_listenerTable = new Hashtable();
    m_eventQueue = new Queue();
  }

  protected override void OnDestroy() {
    DetachAllListeners();
    base.OnDestroy();
  }


  public bool AddListener(IBingoEventListener listener, string eventName) {
    return AddListener(listener, eventName, listener.HandleEvent);
  }

  public bool AddListener(IBingoEventListener listener, string eventName, BingoEventHandler handler) {
    if (listener == null || eventName == null) {
      Debug.LogError("Event Manager: AddListener failed due to no listener or event name specified.");
      return false;
    }

    if (!m_listenerTable.ContainsKey(eventName)) {
      m_listenerTable.Add(eventName, new ArrayList());
    }

    var listenerList = m_listenerTable[eventName] as ArrayList;
    // Delegate equality compares target and method, so registering the same listener's handler
    // twice for one name is refused with a log message and false.
    if (listenerList.Contains(handler)) {
      Debug.Log("Event Manager: Listener: " + listener.GetType() + " is already in list for event: " + eventName);
      return false;
    }

    listenerList.Add(handler);
    return true;
  }

  public bool DetachListener(IBingoEventListener listener, string eventName) {
    // A fresh listener.HandleEvent delegate still compares equal to the one stored by AddListener,
    // which is why detaching this way finds it.
    return DetachListener(listener, eventName, listener.HandleEvent);
  }

  public bool DetachListener(IBingoEventListener listener, string eventName, BingoEventHandler handler) {
    if (!m_listenerTable.ContainsKey(eventName)) {
      return false;
    }

    var listenerList = m_listenerTable[eventName] as ArrayList;

    if (!listenerList.Contains(handler)) {
      return false;
    }

    listenerList.Remove(handler);
    return true;
  }

  /// <summary>
  /// Only empties the list and keeps the key, so QueueEvent still accepts this name and
  /// TriggerEvent returns true without running any handler.
  /// </summary>
  public bool DetachAllListeners(string eventName) {
    if (!m_listenerTable.ContainsKey(eventName)) {
      return false;
    }

    var listenerList = m_listenerTable[eventName] as ArrayList;
    listenerList.Clear();

    return true;
  }

  /// <summary>
  /// Also discards queued events that have not been processed yet.
  /// </summary>
  public bool DetachAllListeners() {
    if (m_listenerTable != null) {
      m_listenerTable.Clear();
    }

    if (m_eventQueue != null) {
      m_eventQueue.Clear();
    }

    return true;
  }


  /// <summary>
  /// Runs synchronously and returns false only when the name was never registered. Handlers must
  /// not add or detach handlers for the same name during dispatch, because the ArrayList enumerator
  /// throws InvalidOperationException when the list changes.
  /// </summary>
  public bool TriggerEvent(IBingoEvent evt) {
    // Check for any listeners

    string eventName = evt.GetName();
    if (!m_listenerTable.ContainsKey(eventName)) {
      printKeys();
      return false;
    }

    // go through events
    var listenerList = m_listenerTable[eventName] as ArrayList;
    Debug.Log("Triggering Event: " + eventName);

    foreach (BingoEventHandler listener in listenerList) {
      // If true returned from any function, do not send to other listeners
      if (listener(evt)) {
        return true;
      }
    }

    return true;
  }

  public void printKeys() {
    var res = "[";
    foreach (string key in m_listenerTable.Keys) {
      res += ", " + key;
    }
  }

  /// <summary>
  /// The listener check happens at enqueue time, so a name that was never registered is rejected
  /// here rather than in FixedUpdate.
  /// </summary>
  public bool QueueEvent(IBingoEvent evt) {
    if (!m_listenerTable.ContainsKey(evt.GetName())) {
      Debug.LogError("EventManager: QueueEvent failed due to no listeners for event: " + evt.GetName());
      return false;
    }

    m_eventQueue.Enqueue(evt);
    return true;
  }

  /// <summary>
  /// Each event processed adds one Time.deltaTime, so the limit effectively caps the number of
  /// events per step. With deltaTime 0.02 and QueueProcessTime 0.05, the totals are 0.02, 0.04 and
  /// then 0.06, and 0.06 passes the limit after the third event. Leftover events wait for the next
  /// step.
  /// </summary>
  void FixedUpdate() {
    float trackProcessingTime = 0f;

    while (m_eventQueue.Count > 0) {
      // Don't go past the time given if we are limit queue processing per-update
      // Since we still check it every update, we will slowly start to process again
      if (LimitQueueProcesing && trackProcessingTime > QueueProcessTime) {
        return;
      }

      IBingoEvent evt = m_eventQueue.Dequeue() as IBingoEvent;
      if (!TriggerEvent(evt)) {
        Debug.LogError("Error when processing event: " + evt.GetName());
      }

      // Add to the time spent processing events
      if (LimitQueueProcesing) {
        trackProcessingTime += Time.deltaTime;
      }
    }
  }
}
