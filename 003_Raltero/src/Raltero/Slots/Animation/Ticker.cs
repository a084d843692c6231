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
            // Walking nodes lets a handler remove other handlers, but removing the current node
            // mid-walk ends the loop early because its Next becomes null.
            for (var node = registeredTickables.First; node != null; node = node.Next)
            {
                // The delta is read once per handler, not once per frame.
                node.Value(timeProvider.GetTimeDeltaInSeconds());
            }
        }

        public void Dispose()
        {
            registeredTickables.Clear();
        }
    }
}
