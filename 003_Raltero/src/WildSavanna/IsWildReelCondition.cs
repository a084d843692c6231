/*
 * Sequence condition, configured with a reel index, that is met when every symbol on that reel in
 * the current spin's grid equals the configured wild symbol id.
 */
using System.Linq;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace WildSavanna
{
    [SPKCondition("IsWildReel", false)]
    [SPKParameter("ReelIndex", typeof(int), Index = 0)]
    public class IsWildReelCondition : ICondition
    {
        #region Constructor
        public IsWildReelCondition(int reelIndex, ISpinDataProvider spinDataProvider, ExpandingWildVO expandingWildVO)
        {
            _reelIndex = reelIndex;
            _spinDataProvider = spinDataProvider;
            _expandingWildVO = expandingWildVO;
        }
        #endregion

        #region ICondition Methods

        public bool isMet()
        {
            var reelGrid = _spinDataProvider.GetReelGridSymbols()[_reelIndex];
            // Compares the count of wild symbols with the reel length, so [W,W,A] gives 2 against
            // 3 and returns false; an index outside the grid throws from the list indexer.
            return reelGrid.Count == reelGrid.Count(it => it == _expandingWildVO.wildSymbolID);
        }
        #endregion

        #region Fields
        private ISpinDataProvider _spinDataProvider;
        private ExpandingWildVO _expandingWildVO;
        private int _reelIndex;
        #endregion
    }
}
