/*
 * Configurable form of the same check: met when any win line's SymbolID equals the SymbolId
 * parameter. The comparison is an exact, case-sensitive string match.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace WildSavanna
{
    [SPKParameter("SymbolId", typeof(string), Index = 0)]
    [SPKCondition("HasSymbolOnWin", false)]
    public class HasSymbolOnWin : ICondition
    {
        /// <summary>
        /// Set once from the sequence parameter at index 0.
        /// </summary>
        private readonly string _symbolId;
        private IWinDataProvider _winDataProvider;
        
        public HasSymbolOnWin(string symbolId, IWinDataProvider winDataProvider)
        {
            _symbolId = symbolId;
            _winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            return  _winDataProvider.GetWinLines().Any(x => x.SymbolID == _symbolId);
        }
    }
}
