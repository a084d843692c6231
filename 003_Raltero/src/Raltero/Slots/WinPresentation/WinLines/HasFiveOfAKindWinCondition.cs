/*
 * A sequence condition, registered as "HasFiveOfAKindWin", that checks whether any current win
 * line has at least FiveOASKConstants.REQUIRED_WIN_COORDS symbols in a row.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.WinPresentation.Features.FiveOAK;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Raltero.Slots.WinPresentation.WinLines
{
    [SPKCondition ("HasFiveOfAKindWin")]
    public class HasFiveOfAKindWinCondition : ICondition
    {
        IWinDataProvider winDataProvider;

        [Inject]
        public void Init(IWinDataProvider winDataProvider)
        {
            this.winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            foreach (var win in winDataProvider.GetWinLines())
            {
                // Returns at the first line that reaches the threshold. With no win lines the loop
                // is skipped and the result is false.
                if (win.WinsInARow >= FiveOASKConstants.REQUIRED_WIN_COORDS) return true;
            }
            return false;
        }
    }
}
