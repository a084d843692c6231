/*
 * Populate takes a string-keyed map of PaytableSymbolVO lists, and GetInfo returns a map of that
 * same shape.
 */
namespace Raltero.Slots.GameFeatures.Paytable {
    using System.Collections.Generic;
    
    public interface IPaytableModel {
        void Populate(Dictionary<string, List<PaytableSymbolVO>> initResponsePaytable);

        Dictionary<string, List<PaytableSymbolVO>> GetInfo();
    }
}
