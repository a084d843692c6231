/*
 * Condition that is met when any current win line pays on symbol ID "F"; with no win lines it is
 * false. ShowLionStampedeTask filters win lines by the same ID.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace WildSavanna
{
    [SPKCondition("HasLionOnWin", false)]
    public class HasLionOnWin : ICondition
    {
        private IWinDataProvider _winDataProvider;
        
        public HasLionOnWin(IWinDataProvider winDataProvider)
        {
            _winDataProvider = winDataProvider;
        }

        public bool isMet()
        {
            return  _winDataProvider.GetWinLines().Any(x => x.SymbolID == "F");
        }
    }
}
