/*
 * A static event bus keyed by string names. Handlers of every arity share the one table in
 * MessengerInternal, and Messenger and Messenger<T> only fix the handler type before calling it.
 * Handlers under one name are combined into a multicast delegate, so a broadcast calls them in the
 * order they were added. Because the table is static, a handler stays registered until it is
 * removed.
 */
using System;
using System.Collections.Generic;

namespace Raltero.Common.Messenger
{
    /// <summary>
    /// REQUIRE_LISTENER makes a broadcast nobody listens to an error; DONT_REQUIRE_LISTENER lets it pass.
    /// </summary>
    public enum MessengerMode
    {
        DONT_REQUIRE_LISTENER,
        REQUIRE_LISTENER
    }

    /// <summary>
    /// Listeners of every event type, by event name. A name keeps one handler signature: adding a
    /// handler of another signature under the same name throws.
    /// </summary>
    internal static class MessengerInternal
    {
        public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
        /// <summary>
        /// Broadcasts that pass no mode use this value, so they throw when nothing listens.
        /// </summary>
        public const MessengerMode DEFAULT_MODE = MessengerMode.REQUIRE_LISTENER;

        public static void AddListener(string eventType, Delegate listener)
        {
            Delegate current;
            // When the name is missing, current stays null, and Delegate.Combine(null, listener)
            // returns listener itself.
            eventTable.TryGetValue(eventType, out current);
            // Example: a name first used with Action and then with Action<int> throws here, since
            // the stored type is Action.
            if (current != null && current.GetType() != listener.GetType())
            {
                throw new InvalidOperationException(string.Format("Messenger: event {0} has listeners of type {1}, not {2}", eventType, current.GetType().Name, listener.GetType().Name));
            }
            // Combine appends without checking for duplicates, so a handler added twice runs twice
            // per broadcast.
            eventTable[eventType] = Delegate.Combine(current, listener);
        }

        public static void RemoveListener(string eventType, Delegate listener)
        {
            Delegate current;
            if (!eventTable.TryGetValue(eventType, out current))
            {
                return;
            }
            // Delegate.Remove takes out the last matching entry, or returns the delegate unchanged
            // when the handler is not there; null means the list is now empty.
            current = Delegate.Remove(current, listener);
            if (current == null)
            {
                // Dropping the key keeps an emptied name from looking registered, so a later
                // broadcast sees no listener.
                eventTable.Remove(eventType);
            }
            else
            {
                eventTable[eventType] = current;
            }
        }

        /// <summary>
        /// The handlers of the event, or null when none listen (an error in REQUIRE_LISTENER mode).
        /// </summary>
        public static T GetListeners<T>(string eventType, MessengerMode mode) where T : class
        {
            Delegate current;
            // The null check covers a key whose stored value is null, which happens when a null
            // listener was the first one added.
            if (!eventTable.TryGetValue(eventType, out current) || current == null)
            {
                if (mode == MessengerMode.REQUIRE_LISTENER)
                {
                    throw new InvalidOperationException(string.Format("Messenger: broadcasting {0} but nobody listens", eventType));
                }
                return null;
            }
            // The as-cast fails when the arities differ, e.g. Messenger<int>.Broadcast on a name
            // registered through Messenger.
            T handlers = current as T;
            if (handlers == null)
            {
                throw new InvalidOperationException(string.Format("Messenger: event {0} has listeners of type {1}, not {2}", eventType, current.GetType().Name, typeof(T).Name));
            }
            return handlers;
        }
    }

    /// <summary>
    /// Named events without arguments.
    /// </summary>
    public static class Messenger
    {
        public static void AddListener(string eventType, Action handler)
        {
            MessengerInternal.AddListener(eventType, handler);
        }

        public static void RemoveListener(string eventType, Action handler)
        {
            MessengerInternal.RemoveListener(eventType, handler);
        }

        public static void Broadcast(string eventType)
        {
            Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast(string eventType, MessengerMode mode)
        {
            Action handlers = MessengerInternal.GetListeners<Action>(eventType, mode);
            if (handlers != null)
            {
                // An exception from one handler stops the handlers after it in the chain.
                handlers();
            }
        }
    }

    /// <summary>
    /// Named events with one argument.
    /// </summary>
    public static class Messenger<T>
    {
        public static void AddListener(string eventType, Action<T> handler)
        {
            MessengerInternal.AddListener(eventType, handler);
        }

        public static void RemoveListener(string eventType, Action<T> handler)
        {
            MessengerInternal.RemoveListener(eventType, handler);
        }

        public static void Broadcast(string eventType, T arg1)
        {
            Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
        }

        public static void Broadcast(string eventType, T arg1, MessengerMode mode)
        {
            Action<T> handlers = MessengerInternal.GetListeners<Action<T>>(eventType, mode);
            if (handlers != null)
            {
                // Same as the plain broadcast: the one argument goes to every combined handler in
                // order, and an exception stops the rest.
                handlers(arg1);
            }
        }
    }
}
