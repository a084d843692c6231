/*
 * Sequence task that asks the sliding-wild presenter to slide every wild, and completes when the
 * presenter reports that all slides are done.
 */
using Zenject;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.SpinResult.ResultProvider;
using Raltero.Slots.Sequences;

namespace Raltero.Slots.GameFeatures.SlidingWild
{
    [SPKTask("SlideAllWilds")]
    public class SlideAllWildsTask : AbstractTask
    {
        ISlidingWildContainerPM slidingWildsPM;

        [Inject]
        public void Init(ISlidingWildContainerPM slidingWildsPM)
        {
            this.slidingWildsPM = slidingWildsPM;
        }

        public override void Execute()
        {
            // Subscribing before the request also catches a completion raised during
            // RequestSlideAllWilds itself.
            slidingWildsPM.OnAllSlidesComplete += OnAllSlidesComplete;
            slidingWildsPM.RequestSlideAllWilds();
        }

        private void OnAllSlidesComplete()
        {
            // Unsubscribing keeps later slide completions from completing this task again.
            slidingWildsPM.OnAllSlidesComplete -= OnAllSlidesComplete;
            Complete();
        }
    }
}
