/*
 * Sequence condition that compares the current win, expressed as a multiple of the bet, with a
 * factor passed to the constructor.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace  Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("HasWinMoreTimesBet")]
    [SPKParameter("Times the bet", typeof(float))]
    public class HasWinMoreTimesBetCondition : ICondition
    {
        private readonly float _times;
        private readonly IWinDataProvider _winDataProvider;

        public HasWinMoreTimesBetCondition(float times, IWinDataProvider winDataProvider)
        {
            _times = times;
            _winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
           // The comparison is strict. With times 10, a win of exactly 10 times the bet is not
           // met, while 10.5 times is.
           return _winDataProvider.GetWinAsMultipleOfBet() > _times;
        }
    }
}
