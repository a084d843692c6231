/*
 * Reads a reel strip of symbol IDs as a ring, so any integer position, including negative or
 * past-the-end values, maps onto the strip. GetSymbolsFromIndex reads a run of consecutive
 * positions through that wrap. RemoveSymbol rebuilds the array without one entry. Two providers
 * are equal when their symbols match in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Raltero.Slots.Reels.Models
{
    public class ReelSymbolsProvider
    {
        /// <summary>
        /// Public and mutable: ReelsModel writes into this array in place and copies it for saved
        /// snapshots.
        /// </summary>
        public string[] symbols;

        public ReelSymbolsProvider(string[] symbols)
        {
            this.symbols = symbols;
        }

        public int Size
        {
            get { return symbols.Length; }
        }

        public string GetSymbol(int index)
        {
            int wrappedIndex = WrapIndex(index);
            return symbols[wrappedIndex];
        }

        /// <summary>
        /// C# % keeps the sign of the dividend, so negative results are shifted by Size: with 5
        /// symbols, 7 gives 2 and -1 gives -1 then 4. An empty array makes % throw
        /// DivideByZeroException.
        /// </summary>
        private int WrapIndex(int index)
        {
            int wrappedIndex = index % symbols.Length;
            if (wrappedIndex < 0)
                wrappedIndex += symbols.Length;
            return wrappedIndex;
        }

        public override bool Equals(object obj)
        {
            // The direct cast means an argument of another type throws InvalidCastException rather
            // than returning false.
            var other = (ReelSymbolsProvider) obj;
            if (symbols.Length != other.symbols.Length)
            {
                return false;
            }

            for (int i = 0; i < symbols.Length; i++)
            {
                if (symbols[i] != other.symbols[i])
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The sum ignores order, so equal providers always hash alike. Overflow wraps in the
            // default unchecked context.
            int hash = 0;

            foreach (string symbol in symbols)
            {
                hash += symbol.GetHashCode();
            }
            
            return hash;
        }

        /// <summary>
        /// The local list hides the field of the same name. Example with 5 symbols: reelStop 4 and
        /// amount 3 read positions 4, 5 and 6, which wrap to 4, 0 and 1.
        /// </summary>
        public List<string> GetSymbolsFromIndex(int reelStop, int amount)
        {
            List<string> symbols = new List<string>();

            for (int i = 0; i < amount; i++)
            {
                symbols.Add(GetSymbol(reelStop + i));
            }
            
            return symbols;
        }

        /// <summary>
        /// The index is not wrapped, so it must lie in 0..Size-1 or RemoveAt throws. The field gets
        /// a new, shorter array, so positions after the removed one shift down by one.
        /// </summary>
        public void RemoveSymbol(int symbolIndex)
        {
            List<string> symbolList = symbols.ToList();
            symbolList.RemoveAt(symbolIndex);
            symbols = symbolList.ToArray();
        }
    }
}
