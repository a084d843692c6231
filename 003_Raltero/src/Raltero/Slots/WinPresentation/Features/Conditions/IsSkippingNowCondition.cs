/*
 * Condition that is met while the win sequence model reports a skip in progress. The flag is read
 * on each call, so the result follows the model's current state.
 */
using Raltero.Slots.WinSequence;
using Zenject;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("IsSkippingNow")]
    public class IsSkippingNowCondition : ICondition
    {
        private readonly IWinSequenceModel _winSequenceModel;

        [Inject]
        public IsSkippingNowCondition(IWinSequenceModel winSequenceModel)
        {
            _winSequenceModel = winSequenceModel;
        }

        public bool isMet()
        {
            return _winSequenceModel.IsSkipingNow;
        }
    }
}
