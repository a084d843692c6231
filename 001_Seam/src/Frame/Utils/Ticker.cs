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
            // A handler that unsubscribes itself during Tick cuts the walk short, because a
            // removed node's Next is null.
            for (var current = registeredTickables.First;
                current != null;
                current = current.Next)
            {
                current.Value(UnityEngine.Time.deltaTime);
            }
        }

        public void Dispose() => registeredTickables.Clear();
    }
}
