/*
 * RequestSlideAllWilds and NotifyAllSlidesComplete are the incoming calls. OnSlideWildsRequested
 * and OnAllSlidesComplete are the events that share their names.
 */
namespace Raltero.Slots.GameFeatures.SlidingWild {
    using System;

    public interface ISlidingWildContainerPM {

        event Action OnAllSlidesComplete;

        event Action OnSlideWildsRequested;

        void RequestSlideAllWilds();

        void NotifyAllSlidesComplete();
    }
}
