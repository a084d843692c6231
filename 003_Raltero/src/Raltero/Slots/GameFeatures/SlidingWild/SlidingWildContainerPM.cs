/*
 * Event relay between the sliding-wild task and whatever handles the slides. RequestSlideAllWilds
 * raises OnSlideWildsRequested, and NotifyAllSlidesComplete raises OnAllSlidesComplete. Either
 * call does nothing when there are no subscribers.
 */
using System;

namespace Raltero.Slots.GameFeatures.SlidingWild
{
    public class SlidingWildContainerPM : ISlidingWildContainerPM, IDisposable

    {
        public event Action OnAllSlidesComplete;
        public event Action OnSlideWildsRequested;        

        public void NotifyAllSlidesComplete()
        {
            if (OnAllSlidesComplete != null)
            {
                OnAllSlidesComplete.Invoke();
            }
        }

        public void RequestSlideAllWilds()
        {
            if (OnSlideWildsRequested != null)
            {
                OnSlideWildsRequested.Invoke();
            }
        }

        public void Dispose()
        {
            // Clearing the events detaches every subscriber when the container disposes this
            // object.
            OnAllSlidesComplete = null;
            OnSlideWildsRequested = null; 
        }
    }
}
