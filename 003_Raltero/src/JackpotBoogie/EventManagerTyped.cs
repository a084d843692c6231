/*
 * Routes named events to typed callbacks inside one scene-wide component. Each event is keyed by a
 * string built from a value's text and its type's full name. Subscribing wraps a callback of zero
 * to three parameters in a handler that, when triggered, checks the argument count and types,
 * casts, invokes, and counts down an optional lifetime. Trigger dispatches at once to a copy of
 * the handler list, while Schedule and Queue store a pending event that Update counts down and
 * fires. Handlers under one key must share one handler type, and a callback may be registered only
 * once per key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JackpotBoogie
{
	public class EventManagerTyped : SceneSingleton<EventManagerTyped>
    {
        #region Inner classes
        /// <summary>
        /// Contract every handler meets: Handle returns false instead of invoking when the
        /// arguments don't fit, Same matches a registration for removal and duplicate checks, and
        /// Compatible tells whether two handlers share a callback shape.
        /// </summary>
        public interface IHandler
        {
            string eventName { get; }
            bool Handle(object[] parameters);
            bool Same(IHandler other);
            bool Compatible(IHandler other);
        }


        public abstract class HandlerBase : IHandler
        {
            public string eventName
            {
                get  {  return _eventName;  }
            }

            protected int autoUnsubscribeCount
            {
                get { return _autoUnsubscribeCount; }
                set { _autoUnsubscribeCount = value; }
            }

            /// <summary>
            /// Called after each successful invocation. An unlimited count is never decremented;
            /// any other count drops by one and the handler removes itself at zero or below, so a
            /// count of 1 fires once, and 0 or a negative count also fires once.
            /// </summary>
            protected void EnforceLifetime()
            {
                if (autoUnsubscribeCount != AUTO_UNSUBSCRIBE_UNLIMITED)
                    autoUnsubscribeCount--;
                if (autoUnsubscribeCount <= 0)
                    EventManagerTyped.Instance.RemoveHandler(this);
            }

            public HandlerBase(string eventName, int count = AUTO_UNSUBSCRIBE_UNLIMITED)
            {
                _eventName = eventName;
                _autoUnsubscribeCount = count;
            }

            private string _eventName = string.Empty;
            private int _autoUnsubscribeCount;

            public abstract bool Handle(object[] parameters);
            public abstract bool Same(IHandler other);
            public abstract bool Compatible(IHandler other);
        }


        /// <summary>
        /// Handles events with no arguments; any non-empty argument array is rejected.
        /// </summary>
        public class Handler0 : HandlerBase
        {
            public Handler0(string eventName, System.Action cb, int count = AUTO_UNSUBSCRIBE_UNLIMITED) : base(eventName, count)
            {
                _callback = cb;
            }

            public override bool Handle(object[] parameters)
            {
                if (parameters.Length != 0)
                    return false;

                _callback();
                EnforceLifetime();

                return true;
            }

            /// <summary>
            /// Delegate equality means the same method on the same target, so a freshly built
            /// handler can find the stored one for removal.
            /// </summary>
            public override bool Same(IHandler other)
            {
                return other is Handler0 && ((Handler0)other)._callback == _callback;
            }

            public override bool Compatible(IHandler other)
            {
                return other is Handler0;
            }

            private System.Action _callback;
        }


        public class Handler1<T1> : HandlerBase
        {
            public Handler1(string eventName, System.Action<T1> cb, int count = AUTO_UNSUBSCRIBE_UNLIMITED) : base(eventName, count)
            {
                _callback = cb;
            }

            public override bool Handle(object[] parameters)
            {
                if (parameters.Length != 1)
                    return false;
                // Each argument's runtime type must be T1 or derive from or implement it; for
                // example, a SelectableView argument fits a handler for View or for object.
                if (typeof(T1).IsAssignableFrom(parameters[0].GetType()) == false)
                    return false;

                T1 p0 = (T1)parameters[0];
                _callback(p0);
                EnforceLifetime();

                return true;
            }

            public override bool Same(IHandler other)
            {
                return other is Handler1<T1> && ((Handler1<T1>)other)._callback == _callback;
            }

            public override bool Compatible(IHandler other)
            {
                // Compatibility needs identical type arguments: Handler1<View> and
                // Handler1<SelectableView> are different types, so they cannot share a key.
                return other is Handler1<T1>;
            }


            private System.Action<T1> _callback;
        }


        public class Handler2<T1, T2> : HandlerBase
        {
            public Handler2(string eventName, System.Action<T1, T2> cb, int count = AUTO_UNSUBSCRIBE_UNLIMITED) : base(eventName, count)
            {
                _callback = cb;
            }

            public override bool Handle(object[] parameters)
            {
                if (parameters.Length != 2)
                    return false;
                if (typeof(T1).IsAssignableFrom(parameters[0].GetType()) == false)
                    return false;
                if (typeof(T2).IsAssignableFrom(parameters[1].GetType()) == false)
                    return false;

                T1 p0 = (T1)parameters[0];
                T2 p1 = (T2)parameters[1];
                _callback(p0, p1);
                EnforceLifetime();

                return true;
            }

            public override bool Same(IHandler other)
            {
                return other is Handler2<T1, T2> && ((Handler2<T1, T2>)other)._callback == _callback;
            }

            public override bool Compatible(IHandler other)
            {
                return other is Handler2<T1, T2>;
            }


            private System.Action<T1, T2> _callback;
        }


        public class Handler3<T1, T2, T3> : HandlerBase
        {
            public Handler3(string eventName, System.Action<T1, T2, T3> cb, int count = AUTO_UNSUBSCRIBE_UNLIMITED) : base(eventName, count)
            {
                _callback = cb;
            }

            public override bool Handle(object[] parameters)
            {
                if (parameters.Length != 3)
                    return false;
                if (typeof(T1).IsAssignableFrom(parameters[0].GetType()) == false)
                    return false;
                if (typeof(T2).IsAssignableFrom(parameters[1].GetType()) == false)
                    return false;
                if (typeof(T3).IsAssignableFrom(parameters[2].GetType()) == false)
                    return false;

                T1 p0 = (T1)parameters[0];
                T2 p1 = (T2)parameters[1];
                T3 p2 = (T3)parameters[2];
                _callback(p0, p1, p2);
                EnforceLifetime();

                return true;
            }

            public override bool Same(IHandler other)
            {
                return other is Handler3<T1, T2, T3> && ((Handler3<T1, T2, T3>)other)._callback == _callback;
            }

            public override bool Compatible(IHandler other)
            {
                return other is Handler3<T1, T2, T3>;
            }


            private System.Action<T1, T2, T3> _callback;
        }


        /// <summary>
        /// A pending event waiting out a delay before it is sent through InternalTrigger with its
        /// stored arguments.
        /// </summary>
        private class ScheduledEvent
        {
            public ScheduledEvent(string e, object[] p, float t)
            {
                evt = e;
                parameters = p;
                time = t;
            }

            /// <summary>
            /// Counts down by t and reports the event as due once the remainder reaches about zero.
            /// A zero delay is due on the first call, while 0.5 s at 60 fps takes about 30 frames.
            /// </summary>
            public bool ElapseTime(float t)
            {
                time -= t;
                return time <= Mathf.Epsilon;
            }

            public void Trigger()
            {
                EventManagerTyped.InternalTrigger(evt, parameters);
            }

            private string evt;
            private object[] parameters;
            private float time;
        }
        #endregion

        /// <summary>
        /// Sentinel meaning the handler never unsubscribes itself.
        /// </summary>
        const int AUTO_UNSUBSCRIBE_UNLIMITED = int.MaxValue;

        #region Triggering events
        /// <summary>
        /// Dispatches at once on the calling thread; does nothing while no instance exists.
        /// </summary>
        public static void Trigger<E>(E evt, params object[] parameters)
        {
            InternalTrigger(FullName(evt), parameters);
        }
        #endregion


        #region Scheduling events
        /// <summary>
        /// New events go to the front of the list and Update scans from the back, so events due in
        /// the same frame fire in the order they were scheduled.
        /// </summary>
        public static void Schedule<E>(float time, E evt, params object[] parameters)
        {
            if (!Exists)
                return;

            Instance._scheduled.Insert(0, new ScheduledEvent(FullName(evt), parameters, time));
        }


        /// <summary>
        /// A zero delay defers delivery to the next Update rather than firing during this call.
        /// </summary>
        public static void Queue<E>(E evt, params object[] parameters)
        {
            if (!Exists)
                return;

            Instance._scheduled.Insert(0, new ScheduledEvent(FullName(evt), parameters, 0.0f));
        }
        #endregion


        #region Subscribing to events
        /// <summary>
        /// Subscribing reads Instance and so creates the manager if needed; AddHandler throws on a
        /// type mismatch or a repeat registration.
        /// </summary>
        public static void Subscribe<E>(E evt, System.Action callback)
        {
            Handler0 h = new Handler0(FullName(evt), callback);
            Instance.AddHandler(h);
        }


        public static void Subscribe<E, T1>(E evt, System.Action<T1> callback)
        {
            Handler1<T1> h = new Handler1<T1>(FullName(evt), callback);
            Instance.AddHandler(h);
        }


        public static void Subscribe<E, T1, T2>(E evt, System.Action<T1, T2> callback)
        {
            Handler2<T1, T2> h = new Handler2<T1, T2>(FullName(evt), callback);
            Instance.AddHandler(h);
        }


        public static void Subscribe<E, T1, T2, T3>(E evt, System.Action<T1, T2, T3> callback)
        {
            Handler3<T1, T2, T3> h = new Handler3<T1, T2, T3>(FullName(evt), callback);
            Instance.AddHandler(h);
        }
        #endregion


        #region Subscribe to limited lifetime event
        /// <summary>
        /// Same as Subscribe, but the handler unsubscribes itself after count successful
        /// deliveries.
        /// </summary>
        public static void SubscribeLifetime<E>(E evt, System.Action callback, int count)
        {
            Handler0 h = new Handler0(FullName(evt), callback, count);
            Instance.AddHandler(h);
        }


        public static void SubscribeLifetime<E, T1>(E evt, System.Action<T1> callback, int count)
        {
            Handler1<T1> h = new Handler1<T1>(FullName(evt), callback, count);
            Instance.AddHandler(h);
        }


        public static void SubscribeLifetime<E, T1, T2>(E evt, System.Action<T1, T2> callback, int count)
        {
            Handler2<T1, T2> h = new Handler2<T1, T2>(FullName(evt), callback, count);
            Instance.AddHandler(h);
        }


        public static void SubscribeLifetime<E, T1, T2, T3>(E evt, System.Action<T1, T2, T3> callback, int count)
        {
            Handler3<T1, T2, T3> h = new Handler3<T1, T2, T3>(FullName(evt), callback, count);
            Instance.AddHandler(h);
        }
        #endregion


        #region Unsubscribing from events
        /// <summary>
        /// Unsubscribing never creates the manager; it builds a matching handler only to locate and
        /// remove the stored one through Same.
        /// </summary>
        public static void Unsubscribe<E>(E evt, System.Action callback)
        {
            if (!Exists)
                return;

            Handler0 h = new Handler0(FullName(evt), callback);
            Instance.RemoveHandler(h);
        }


        public static void Unsubscribe<E, T1>(E evt, System.Action<T1> callback)
        {
            if (!Exists)
                return;

            Handler1<T1> h = new Handler1<T1>(FullName(evt), callback);
            Instance.RemoveHandler(h);
        }


        public static void Unsubscribe<E, T1, T2>(E evt, System.Action<T1, T2> callback)
        {
            if (!Exists)
                return;

            Handler2<T1, T2> h = new Handler2<T1, T2>(FullName(evt), callback);
            Instance.RemoveHandler(h);
        }


        public static void Unsubscribe<E, T1, T2, T3>(E evt, System.Action<T1, T2, T3> callback)
        {
            if (!Exists)
                return;

            Handler3<T1, T2, T3> h = new Handler3<T1, T2, T3>(FullName(evt), callback);
            Instance.RemoveHandler(h);
        }
        #endregion


        /// <summary>
        /// Writes happen under the write lock; the first handler stored for a key fixes the handler
        /// type that every later one must match.
        /// </summary>
        private void AddHandler(IHandler hand)
        {
            lock (_writelock)
            {
                List<IHandler> events;
                if (_handlers.TryGetValue(hand.eventName, out events))
                {
                    // Check if all handlers are compatible
                    if (events.Count > 0 && events[0].Compatible(hand) == false)
                        throw new System.InvalidOperationException("Subscribing for event " + hand.eventName + " with mismatched type parameters!");

                    // The duplicate check uses Same, so a callback can be registered for a key
                    // only once; a second Subscribe of the same method throws.
                    for (int i = 0; i < events.Count; i++)
                        if (events[i].Same(hand))
                            throw new System.InvalidOperationException("Subscribing for event " + hand.eventName + " multiple times.");

                    events.Add(hand);
                }
                else
                {
                    events = new List<IHandler>();
                    events.Add(hand);
                    _handlers[hand.eventName] = events;
                }
            }
        }


        /// <summary>
        /// Returns the stored list itself, which callers may modify, or a fresh empty list for an
        /// unknown key.
        /// </summary>
        private List<IHandler> GetHandlers(string key)
        {
            lock (_readlock)
            {
                List<IHandler> handlers;
                if (_handlers.TryGetValue(key, out handlers))
                    return handlers;
                else
                    return new List<IHandler>();
            }
        }


        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries still to be checked; an unknown key
        /// edits only a throwaway empty list.
        /// </summary>
        private void RemoveHandler(IHandler hand)
        {
            lock (_writelock)
            {
                List<IHandler> events = GetHandlers(hand.eventName);

                for (int i = events.Count - 1; i >= 0; i--)
                {
                    if (events[i].Same(hand))
                        events.RemoveAt(i);
                }
            }
        }


        /// <summary>
        /// Runs under the write lock; because a lock is re-entrant, handlers removing themselves
        /// through RemoveHandler on the same thread do not block.
        /// </summary>
        private static void InternalTrigger(string evt, object[] parameters)
        {
            if (!Exists)
                return;

            lock (_writelock)
            {
                // Dispatch runs over a copy, so self-removing or newly subscribing handlers don't
                // disturb this loop; handlers added during dispatch wait for the next trigger.
                List<IHandler> events = new List<IHandler>(Instance.GetHandlers(evt));

                if (events.Count < 1)
                    return;

                for (int i = 0; i < events.Count; i++)
                {
                    // A rejected argument set throws, but handlers earlier in the list have
                    // already run for this trigger.
                    if (events[i].Handle(parameters) == false)
                        throw new System.ArgumentException("Incorrect parameters for event " + evt);
                }
            }
        }


        private void Update()
        {
            // Scans backwards so removing due entries keeps the index valid. Due events move to a
            // queue and fire only after the scan, so events that a handler schedules are counted
            // down from the next frame.
            for (int i = _scheduled.Count - 1; i >= 0; i--)
            {
                if (_scheduled[i].ElapseTime(Time.deltaTime) == true)
                {
                    _frameScheduled.Enqueue(_scheduled[i]);
                    _scheduled.RemoveAt(i);
                }
            }

            while (_frameScheduled.Count > 0)
            {
                var evt = _frameScheduled.Dequeue();
                if (evt != null)
                    evt.Trigger();
            }
        }


        /// <summary>
        /// Key example: Events.ViewSelected of SelectableView's nested enum gives
        /// "ViewSelected.JackpotBoogie.SelectableView+Events", so equal names in different enums
        /// stay separate.
        /// </summary>
        private static string FullName<E>(E id)
        {
            return id.ToString() + "." + typeof(E).FullName;
        }


        /// <summary>
        /// Maps each event key to its handlers; all handlers under one key share one handler type.
        /// </summary>
        private Dictionary<string, List<IHandler>> _handlers = new Dictionary<string, List<IHandler>>();
        private List<ScheduledEvent> _scheduled = new List<ScheduledEvent>();
        private Queue<ScheduledEvent> _frameScheduled = new Queue<ScheduledEvent>();
        /// <summary>
        /// Static lock objects shared by every manager instance; triggering takes the write lock,
        /// and lookups take the read lock nested inside it.
        /// </summary>
        private static volatile object _readlock = new object();
        private static volatile object _writelock = new object();
    }
}
