/*
 * Looks up symbol descriptions loaded from the init response, keyed by symbol id. Populate must
 * run first, because every lookup reads the dictionary it stores.
 */
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.MathModel.Pelvonia.VO;

namespace Raltero.Slots.MathModel.Pelvonia
{
    public class High5SymbolsModel : IHigh5SymbolsModel
    {
        private Dictionary<int, High5SymbolVO> symbols;

        public void Populate(Dictionary<int, High5SymbolVO> symbols)
        {
            this.symbols = symbols;
        }

        /// <summary>
        /// Dictionary indexing throws KeyNotFoundException for an id that was not loaded.
        /// </summary>
        public High5SymbolVO GetSymbolForId(int symbolId)
        {
            return symbols[symbolId];
        }

        /// <summary>
        /// Scans all symbols for the first one with this name and returns null when none matches.
        /// </summary>
        public High5SymbolVO GetSymbolForName(string symbolName)
        {
            var firstOrDefault = symbols.Values.FirstOrDefault(x => x.Name == symbolName);
            return firstOrDefault != null ? symbols[firstOrDefault.Id] : null;
        }

        /// <summary>
        /// Keeps the grid shape and maps each id in place.
        /// </summary>
        public List<List<High5SymbolVO>> GetSymbols(List<List<int>> symbolIds)
        {
            var symbolsResult = new List<List<High5SymbolVO>>();

            for (int i = 0; i < symbolIds.Count; i++)
            {
                symbolsResult.Add(new List<High5SymbolVO>());
                for (int j = 0; j < symbolIds[i].Count; j++)
                {
                    var symbol = symbols[symbolIds[i][j]];
                    symbolsResult[i].Add(symbol);
                }
            }

            return symbolsResult;
        }
    }
}
