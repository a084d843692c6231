/*
 * A sequence condition, registered as "WinOnlyHasMinors", that holds when every current win line's
 * symbol is one of the configured minor symbol ids. Zenject supplies the config and win data
 * through Init, so Init must run before isMet is called.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Pelvonia.WinPresentation.Features.WinLines;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using Zenject;

namespace Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.WinPresentation.Features.Conditions
{
    [SPKCondition("WinOnlyHasMinors")]
    public class WinOnlyHasMinorSymbolsCondition : ICondition
    {
        private IWinDataProvider _winDataProvider;
        private High5WinlinesConfigVO _winlinesConfigVo;


        [Inject]
        public void Init(High5WinlinesConfigVO winlinesConfigVo, IWinDataProvider winDataProvider)
        {
            _winlinesConfigVo = winlinesConfigVo;
            _winDataProvider = winDataProvider;
        }
        public bool isMet()
        {
            // All returns true for an empty sequence, so a spin with no win lines counts as met.
            // For example, with minor ids {1, 2} and lines on symbols 1 and 2 the result is true,
            // and it becomes false once a line on symbol 5 is added.
            return _winDataProvider.GetWinLines().All(winLine => _winlinesConfigVo.minorSymbolsIds.Contains(winLine.SymbolID));
        }
    }
}
