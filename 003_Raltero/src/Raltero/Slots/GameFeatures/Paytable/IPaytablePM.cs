/*
 * Raises four parameterless events for show, close, page forward and page backward requests.
 * GetPaytableInfo returns a string-keyed map of PaytableSymbolVO lists, the same shape that
 * IPaytableModel.GetInfo returns.
 */
namespace Raltero.Slots.GameFeatures.Paytable {
    using System;
    using System.Collections.Generic;
    
    public interface IPaytablePM {

        event Action OnShowPaytableRequested;

        event Action OnClosePaytableRequested;

        event Action OnPageForwardRequested;

        event Action OnPageBackwardRequested;

        Dictionary<string, List<PaytableSymbolVO>> GetPaytableInfo();
    }
}
