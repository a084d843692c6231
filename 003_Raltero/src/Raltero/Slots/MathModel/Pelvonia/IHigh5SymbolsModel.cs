/*
 * Populate takes High5SymbolVO values keyed by int ID. Lookups go by ID or by name, and GetSymbols
 * maps a nested list of IDs to symbols with the same nesting.
 */
namespace Raltero.Slots.MathModel.Pelvonia {
    using System.Collections.Generic;
    using VO;

    public interface IHigh5SymbolsModel {
        void Populate(Dictionary<int, High5SymbolVO> symbols);

        High5SymbolVO GetSymbolForId(int symbolId);

        High5SymbolVO GetSymbolForName(string symbolName);

        List<List<High5SymbolVO>> GetSymbols(List<List<int>> symbolIds);
    }
}
