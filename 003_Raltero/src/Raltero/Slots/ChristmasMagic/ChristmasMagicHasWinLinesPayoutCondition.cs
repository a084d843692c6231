/*
 * A named sequence condition that holds when any win line from the win data provider has a
 * positive win value.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.ChristmasMagic
{
    [SPKCondition("ChristmasMagicHasWinLinesPayout")]
    public class ChristmasMagicHasWinLinesPayoutCondition : ICondition
    {
        #region Private Fields

        private IWinDataProvider _winDataProvider;

        #endregion Private Fields


        #region Public Methods

        public ChristmasMagicHasWinLinesPayoutCondition(IWinDataProvider winDataProvider)
        {
            _winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            var winLinesVo = _winDataProvider.GetWinLines();
            // The check stops at the first paying line. An empty set of lines, or lines all at
            // zero or below, fails the condition.
            foreach (var winLineVo in winLinesVo)
            {
                if (winLineVo.WinValue > 0)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Public Methods
    }
}
