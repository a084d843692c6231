using System;
using System.Collections.Generic;
using Zenject;

namespace Frame.Utils
{
    public class Ticker : ITicker, ITickable, IDisposable
    {
        public event Action<float> SecondsTicked
        {
            // Handlers run in the order they were added. Adding the same delegate twice calls it
            // twice, and Remove deletes only the first match.
            add => registeredTickables.AddLast(value);
            remove => registeredTickables.Remove(value);
        }

        private readonly LinkedList<Action<float>> registeredTickables =
            new LinkedList<Action<float>>();

        public void Tick()
        {
            // A handler that unsubscribes itself during Tick does not cut the walk short, because
            // the following node is kept before the call.
            for (var current = registeredTickables.First;
                current != null;)
            {
                var next = current.Next;
                current.Value(UnityEngine.Time.deltaTime);
                current = current.List != null ? current.Next : next;
            }
        }

        public void Dispose() => registeredTickables.Clear();
    }
}
