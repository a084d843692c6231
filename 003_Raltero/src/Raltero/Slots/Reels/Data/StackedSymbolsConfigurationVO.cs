using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Sequences;
using Raltero.Slots.Tiles;

namespace Raltero.Slots.Reels.Data
{
    /// <summary>
    /// Maps a symbol that is stacked a given number of times on a reel to a replacement symbol.
    /// </summary>
    [Serializable]
    public class StackedSymbolsConfigurationVO: IDisposable
    {
        /// <summary>
        /// Evaluate the replacement based on the stacked symbol id and number of symbols registered on the reel
        /// </summary>
        /// <param name="symbolId">string extracted from reel grid configuration</param>
        /// <param name="quantity">number of tiles stacked on that reel</param>
        /// <returns>Replacement symbol ID, or the original symbol ID if no match found</returns>
        public string GetReplacement(string symbolId, int quantity)
        {
            // Both the ID and the exact quantity must match. The first matching entry wins.
            StackedSymbolVO selectedConfiguration = configs.FirstOrDefault(x => x.SymbolId == symbolId && x.Quantity == quantity);

            // Returns original symbolId if no replacement needed
            if (selectedConfiguration == null)
            {
                return symbolId;
            };

            return selectedConfiguration.Replacement;
        }

        public int GetMaxNumberOfStackForId(string symbolId)
        {
            var configsForSymbol = configs.Where(x => x.SymbolId == symbolId);
            // Returns 0 when the symbol has no entries. This is the same as having no stack limit
            // configured.
            return configsForSymbol.ToList().Count > 0 ? configsForSymbol.Max(x => x.Quantity) : 0;
        }

        public void Dispose()
        {
            // After Dispose, configs is null, so any later call throws.
            configs.Clear();
            configs = null;
        }

        public List<StackedSymbolVO> configs = new List<StackedSymbolVO>();
    }

    [Serializable]
    public class StackedSymbolVO
    {
        public string SymbolId;
        public int Quantity;
        public string Replacement;

        public StackedSymbolVO(string symbolId, int quantity, string replacement)
        {
            this.SymbolId = symbolId;
            this.Quantity = quantity;
            this.Replacement = replacement;
        }

        public override string ToString()
        {
            return string.Format("Config: Id {0} qty {1} rplc {2}", SymbolId, Quantity, Replacement);
        }
    }
}
