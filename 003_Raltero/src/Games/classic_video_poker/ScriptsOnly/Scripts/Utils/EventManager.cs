using UnityEngine;
using System.Collections.Generic;


namespace Games.classic_video_poker.ScriptsOnly.Scripts.Utils
{
public class EventManager : SceneSingleton<EventManager> 
{
//------------------------------------------------------------------------
//											Methods
//------------------------------------------------------------------------

    public static void RegisterEvent(string name, EventCallback func, float priority = 0.0f)
    {
        // Registering the same callback twice under one name is ignored, but it may be registered
        // under several names.
        List<EventResponder> eventList;

        // if there's already other functions registered for this event make sure the one we're passing in doesn't already exist
        if (Instance._events.TryGetValue(name, out eventList))
        {
            if (FindResponder(eventList, func) == -1)
                eventList.Add(new EventResponder(func, priority));
        }
        else // are we don't have an existing list at all just add this function to the list of functions to be called for this event
        {
            eventList = new List<EventResponder>();
            eventList.Add(new EventResponder(func, priority));
            Instance._events[name] = eventList;
        }

        // Sorted after every add so TriggerEvent can walk the list in priority order; CompareTo
        // puts higher priority first, e.g. 5 runs before 0.
        eventList.Sort();
    }


    /// <summary>
    /// Does nothing when no instance exists, so teardown code can call it without creating a new
    /// manager.
    /// </summary>
    public static void RemoveEvent(string name, EventCallback func)
    {
    	if (!Exists)
    		return;
        
        List<EventResponder> eventList;
        
        // if there's an existing event with the name, try to find the function passed in and remove it
        if (Instance._events.TryGetValue(name, out eventList))
        {
            int idx = FindResponder(eventList, func);
            if (idx != -1)
                eventList.RemoveAt(idx);
        }
    }


    /// <summary>
    /// Unlike RemoveEvent, this creates the manager through Instance if none exists yet.
    /// </summary>
    public static void TriggerEvent(string name, params object[] param)
    {
        List<EventResponder> eventList;

        if (Instance._events.TryGetValue(name, out eventList))
        {
            // Each trigger takes the next depth number; HaltTriggering lowers the counter below
            // it, which stops this loop and every deeper nested loop still running.
            _triggering++;
            int myTriggeringValue = _triggering;

            // calls the functions in the order specified in the event list.
            EventResponder[] responders = eventList.ToArray();
            for (int i = 0; i < responders.Length && _triggering >= myTriggeringValue; i++)
                if (responders[i].Callback != null && eventList.Contains(responders[i]))
                    responders[i].Callback(param);

            // After a halt the counter was already decremented, so it is only lowered here when
            // nobody halted, keeping the depth balanced.
            if (_triggering == myTriggeringValue)
                _triggering--;
        }
    }

    /// <summary>
    /// Only meaningful from inside a callback; it stops the current trigger from calling any
    /// further responders.
    /// </summary>
    public static void HaltTriggering()
    {
        _triggering--;
    }

//------------------------------------------------------------------------
//										Private / Protected
//------------------------------------------------------------------------
    /// <summary>
    /// stores callbacks to all the events
    /// </summary>
    Dictionary<string, List<EventResponder>> _events = new Dictionary<string, List<EventResponder>>();


    /// <summary>
    /// looks for the specified function and returns the index if it is found
    /// </summary>
    static int FindResponder(List<EventResponder> list, EventCallback cb)
    {
        // Matches by delegate equality, so the same method on the same target counts as the same
        // responder.
        for (int i = 0; i < list.Count; ++i)
            if (list[i].Callback == cb)
                return i;
        return -1;
    }

	class EventResponder : System.IComparable
	{
		public EventCallback Callback { get; set; }
		public float Priority { get; set; }
		public EventResponder(EventCallback cb, float p)
		{
			this.Callback = cb;
			this.Priority = p;
		}

        /// <summary>
        /// Reversed ordering: higher priority sorts first, and a non-responder sorts after this
        /// one.
        /// </summary>
        public int CompareTo(object obj)
        {
            EventResponder er = obj as EventResponder;
            if (er == null)
                return 1;

            if (er.Priority < Priority) return -1;
            if (er.Priority == Priority) return 0;

            return 1;
        }
	}

	public delegate void EventCallback(object[] param);

	// Track the number of nested triggered events. This is used for HaltTriggering() calls.
	static int _triggering = 0;
}
}
