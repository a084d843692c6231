/*
 * Relays between the task and the view: ShowLions raises StampedeRequested with the count, and
 * NotifyComplete raises Completed. Both events start with empty handlers, so raising them without
 * subscribers does nothing.
 */
using System;

namespace WildSavanna
{
    public class LionStampedePresenter : ILionStampedeExecutor, ILionStampedePM
    {
        public event Action Completed = () => { };
        public event Action<int> StampedeRequested = i => { };

        public void NotifyComplete()
        {
            Completed?.Invoke();
        }

        public void ShowLions(int count)
        {
            StampedeRequested?.Invoke(count);
        }
    }
}
