/*
 * A small typed signal mechanism. Each Signal class fixes the argument count and turns Dispatch
 * into a lambda, and the shared base applies that lambda to every registered callback.
 */
using System;
using System.Collections.Generic;

namespace com.norvedor.videobingo.zenject
{
    /// <summary>
    /// Keeps the listeners of one signal: lasting ones and ones that run on the next dispatch only.
    /// A callback is held at most once; dispatch works on a copy, so listeners may add or remove
    /// listeners while it runs.
    /// </summary>
    public abstract class SignalListeners<D> where D : Delegate
    {
        private readonly List<D> listeners = new List<D>();
        private readonly List<D> onceListeners = new List<D>();

        public void AddListener(D callback)
        {
            // List.Contains compares delegates by method and target, so the same method on the
            // same object is stored once; a null callback is ignored.
            if (callback != null && !listeners.Contains(callback))
            {
                listeners.Add(callback);
            }
        }

        public void AddOnce(D callback)
        {
            // Only this list is checked, so a callback added both ways runs twice on the next
            // dispatch.
            if (callback != null && !onceListeners.Contains(callback))
            {
                onceListeners.Add(callback);
            }
        }

        public void RemoveListener(D callback)
        {
            listeners.Remove(callback);
            onceListeners.Remove(callback);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
            onceListeners.Clear();
        }

        protected void Invoke(Action<D> call)
        {
            D[] current = listeners.ToArray();
            D[] once = onceListeners.ToArray();
            // The once list is cleared before any callback runs, so a once callback that calls
            // AddOnce again is kept for the next dispatch. If a callback throws, the rest do not
            // run and the cleared once callbacks are lost.
            onceListeners.Clear();
            // Lasting listeners always run before once listeners. A listener removed during the
            // dispatch still runs this time, since the copy was already taken.
            foreach (D callback in current)
            {
                call(callback);
            }
            foreach (D callback in once)
            {
                call(callback);
            }
        }
    }

    public class Signal : SignalListeners<Action>
    {
        public void Dispatch()
        {
            Invoke(callback => callback());
        }
    }

    public class Signal<T> : SignalListeners<Action<T>>
    {
        public void Dispatch(T arg1)
        {
            Invoke(callback => callback(arg1));
        }
    }

    public class Signal<T, U> : SignalListeners<Action<T, U>>
    {
        public void Dispatch(T arg1, U arg2)
        {
            Invoke(callback => callback(arg1, arg2));
        }
    }

    public class Signal<T, U, V> : SignalListeners<Action<T, U, V>>
    {
        public void Dispatch(T arg1, U arg2, V arg3)
        {
            Invoke(callback => callback(arg1, arg2, arg3));
        }
    }

    public class Signal<T, U, V, W> : SignalListeners<Action<T, U, V, W>>
    {
        public void Dispatch(T arg1, U arg2, V arg3, W arg4)
        {
            Invoke(callback => callback(arg1, arg2, arg3, arg4));
        }
    }
}
