/*
 * Per-reel highlight values paired with a symbol id; equality compares the symbol and the values
 * in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Raltero.Slots.WinPresentation.Features.WinLines.Stepper.Data
{
    public class BinaryWinlineVO
    {
        public BinaryWinlineVO(List<int> reelHighlights, string symbolId)
        {
            ReelHighlights = reelHighlights;
            SymbolId = symbolId;
        }

        public List<int> ReelHighlights { get; private set; }
        public string SymbolId { get; private set; }
        public override string ToString()
        {
            // Aggregate starts from an empty string and puts a comma before each value, so symbol
            // "A" with [1,0,2] gives "A ,1,0,2".
            return this.SymbolId + " " + this.ReelHighlights.Aggregate("", (current, reelHighlight) => current + "," + reelHighlight);
        }

        public override bool Equals(object other)
        {
            // SequenceEqual is order-sensitive, so [1,0] and [0,1] are not equal.
            return this.SymbolId == ((BinaryWinlineVO)other).SymbolId && this.ReelHighlights.SequenceEqual(((BinaryWinlineVO)other).ReelHighlights);
        }
    }
}
