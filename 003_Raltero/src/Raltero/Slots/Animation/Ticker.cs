using System;
using System.Collections.Generic;
using Raltero.Slots.RalteroTime;
using Zenject;

namespace Raltero.Slots.Animation
{
    public class Ticker : ITicker, ITickable, IDisposable
    {
        private LinkedList<Action<float>> registeredTickables;
        private ITime timeProvider;

        /// <summary>
        /// Handlers are kept in subscription order and each one is called on every tick.
        /// </summary>
        public event Action<float> SecondsTicked
        {
            add
            {
                registeredTickables.AddLast(value);
            }

            remove
            {
                registeredTickables.Remove(value);
            }
        }

        [Inject]
        public void Init(ITime timeProvider)
        {
            this.timeProvider = timeProvider;
            registeredTickables = new LinkedList<Action<float>>();
        }

        public void Tick()
        {
            // Walking nodes lets a handler remove other handlers, and the following node is kept
            // before each call, so a handler that removes itself does not end the walk.
            for (var node = registeredTickables.First; node != null;)
            {
                var next = node.Next;
                // The delta is read once per handler, not once per frame.
                node.Value(timeProvider.GetTimeDeltaInSeconds());
                node = node.List != null ? node.Next : next;
            }
        }

        public void Dispose()
        {
            registeredTickables.Clear();
        }
    }
}
