/*
 * Condition that is met while the win sequence model reports no skip in progress. It negates the
 * skipping check and reads the model on every call instead of caching it.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.WinSequence;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("IsNotSkippingNow")]
    public class IsNotSkippingNowCondition : ICondition
    {
        private readonly IWinSequenceModel _winSequenceModel;

        [Inject]
        public IsNotSkippingNowCondition(IWinSequenceModel winSequenceModel)
        {
            _winSequenceModel = winSequenceModel;
        }

        public bool isMet()
        {
            return !_winSequenceModel.IsSkipingNow;
        }
    }
}
