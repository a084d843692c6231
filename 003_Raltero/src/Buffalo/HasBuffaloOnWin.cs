/*
 * Condition that is met when any current win line has symbol id F. With no win lines it is not
 * met.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using System.Linq;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;

namespace Buffalo
{
	[SPKCondition("HasBuffaloOnWin", false)]
	public class HasBuffaloOnWin: ICondition
	{
		private IWinDataProvider _winDataProvider;

        public HasBuffaloOnWin(IWinDataProvider winDataProvider)
        {
			_winDataProvider = winDataProvider;
        }

        public bool isMet()
		{
			return _winDataProvider.GetWinLines().Any(x => x.SymbolID == "F");
		}
	}
}
