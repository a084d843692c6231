/*
 * Reports whether the current win data holds any win line whose symbol matches the free game
 * symbol from the attention configuration. An empty list of win lines makes the condition false.
 */
namespace Raltero.Slots.Audio.Tasks
{
    using System.Linq;

    using Raltero.Slots.GameFeatures.Attention;
    using Raltero.Slots.GameStates.SerializableConfig;
    using Raltero.Slots.Sequences.Conditions;
    using Raltero.Slots.Services.Providers;

    [SPKCondition("HasScatterWinLine", false)]
    public class HasScatterWinLineCondition : ICondition
    {
        private readonly IWinDataProvider _winDataProvider;
        private readonly AttentionConfigVO _attentionConfigVO;

        public HasScatterWinLineCondition(IWinDataProvider winDataProvider, AttentionConfigVO attentionConfigVO)
        {
            this._winDataProvider = winDataProvider;
            this._attentionConfigVO = attentionConfigVO;
        }

        public bool isMet()
        {
            return _winDataProvider.GetWinLines().Any(winline => winline.SymbolID == _attentionConfigVO.freeGameSymbolID);
        }
    }
}
