/*
 * Stores paytable symbol info keyed by string. GetInfo returns an empty dictionary before
 * Populate; afterwards it returns the very dictionary passed in, because Populate only reassigns
 * the reference.
 */
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Paytable
{
	public class PaytableModel : IPaytableModel
	{
		private Dictionary<string, List<PaytableSymbolVO>> paytableSymbolInfo = new Dictionary<string, List<PaytableSymbolVO>>();

		public void Populate(Dictionary<string, List<PaytableSymbolVO>> initResponsePaytable)
		{
			paytableSymbolInfo = initResponsePaytable;
		}

		public Dictionary<string, List<PaytableSymbolVO>> GetInfo()
		{
			return paytableSymbolInfo;
		}
	}
}
