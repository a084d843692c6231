/*
 * Inclusive version of the win-multiple check: met once the win as a multiple of the bet reaches
 * the configured factor.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("HasWinXOrMoreTimesBet")]
    [SPKParameter("Times the bet", typeof(float))]
    public class HasWinXOrMoreTimesBetCondition : ICondition
    {
        private float _times;
        private IWinDataProvider _winDataProvider;

        public HasWinXOrMoreTimesBetCondition(float times, IWinDataProvider winDataProvider)
        {
            _times = times;
            _winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            // With times 10, a win of exactly 10 times the bet is met, while 9.9 times is not.
            return _times <= _winDataProvider.GetWinAsMultipleOfBet();
        }
    }
}
