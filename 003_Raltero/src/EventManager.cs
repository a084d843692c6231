/*
 * String-keyed publish/subscribe in which each event name holds a list of callbacks sorted by
 * priority, and every callback takes an object array. RegisterEvent ignores a callback that is
 * already listed under that name. TriggerEvent calls each responder in order with its parameters.
 * A callback can call HaltTriggering to stop the remaining responders of the current trigger. The
 * static _triggering counter keeps track of nested triggers.
 */
using System;
using System.Collections.Generic;

public class EventManager : SceneSingleton<EventManager>
{
    private Dictionary<string, List<EventResponder>> _events = new Dictionary<string, List<EventResponder>>();
    /// <summary>
    /// Static, so it is shared by nested triggers of any event name.
    /// </summary>
    private static int _triggering;

    public delegate void EventCallback(object[] param);

    private class EventResponder : IComparable
    {
        public EventCallback Callback { get; set; }
        public float Priority { get; set; }

        public EventResponder(EventCallback cb, float p)
        {
            Callback = cb;
            Priority = p;
        }

        /// <summary>
        /// Returns -1 when this priority is larger, so List.Sort puts the highest priority first:
        /// 5, then 0, then -3. List.Sort is not stable, so responders with equal priority may
        /// change order.
        /// </summary>
        public int CompareTo(object obj)
        {
            EventResponder other = obj as EventResponder;
            if (other == null) return 1;
            // sorting is flipped (most negative top)
            if (other.Priority < Priority) return -1;
            if (other.Priority == Priority) return 0;
            return 1;
        }
    }

    public static void RegisterEvent(string name, EventCallback func, float priority = 0.0f)
    {
        List<EventResponder> list;
        if (Instance._events.TryGetValue(name, out list))
        {
            // is it already added?
            if (FindResponder(list, func) == -1)
                list.Add(new EventResponder(func, priority));
        }

        else
        {
            list = new List<EventResponder>();
            list.Add(new EventResponder(func, priority));
            Instance._events[name] = list;
        }

        // sort by priority ("more negative" go first)
        list.Sort();
    }

    public static void RemoveEvent(string name, EventCallback func)
    {
        // Skips removal when no manager exists.
        if (!SceneSingleton<EventManager>.Exists)
        {
            return;
        }

        List<EventResponder> list;
        if (Instance._events.TryGetValue(name, out list))
        {
            int i = FindResponder(list, func);
            if (i != -1)
                list.RemoveAt(i);
        }
    }

    /// <summary>
    /// Does nothing for an unregistered name.
    /// </summary>
    public static void TriggerEvent(string name, params object[] param)
    {
        List<EventResponder> list;
        if (Instance._events.TryGetValue(name, out list))
        {
            // get local reference to current trigger count
            _triggering++;
            int i = _triggering;
            // Walks a copy, so callbacks that register or remove responders do not shift the
            // walk; a responder removed before its turn is skipped.
            List<EventResponder> snapshot = new List<EventResponder>(list);
            // HaltTriggering drops the counter below i, which ends this loop. Example: outside any
            // trigger the counter is 0; a trigger makes it 1, and a callback that triggers another
            // event makes it 2. If the inner callback halts, the counter falls to 1, only the
            // inner loop stops, and the outer loop continues because 1 >= 1.
            for (int e = 0; e < snapshot.Count && _triggering >= i; e++)
            {
                if (snapshot[e].Callback != null && list.Contains(snapshot[e]))
                    snapshot[e].Callback(param);
            }

            // After a halt the counter has already been lowered, so it is not lowered a second
            // time.
            if (_triggering == i)
                _triggering--;
        }
    }

    public static void HaltTriggering()
    {
        _triggering--;
    }

    private static int FindResponder(List<EventResponder> list, EventCallback cb)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Uses delegate equality, meaning the same method on the same target.
            if (list[i].Callback == cb)
                return i;
        }

        return -1;
    }
}
