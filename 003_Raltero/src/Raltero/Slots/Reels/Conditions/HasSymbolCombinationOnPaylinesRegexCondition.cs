/*
 * Passes when any payline, turned into a string of its symbol names, matches a regular expression.
 * Symbol names are appended in reel order with no separator, so a line showing A, A, B becomes
 * "AAB", and a pattern such as ^AA matches it. The regex is built on the first isMet call and
 * reused afterwards.
 */
using Raltero.Slots.GameFeatures.Paytable;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Services.Providers;
using System.Text;
using System.Text.RegularExpressions;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("HasSymbolCombinationOnPaylinesRegex",
        Description = "The payline symbols are converted into a string." +
                      "Standard C# regex rules apply.")]
    [SPKParameter("Combination", typeof(string), Index = 0)]
    public class HasSymbolCombinationOnPaylinesRegexCondition : ICondition
    {
        private string combination;
        private IPaylinesModel paylinesModel;
        private ISpinDataProvider spinDataProvider;
        private Regex combinationRegex;

        public HasSymbolCombinationOnPaylinesRegexCondition(string combination, IPaylinesModel paylinesModel,
            ISpinDataProvider spinDataProvider)
        {
            this.combination = combination;
            this.paylinesModel = paylinesModel;
            this.spinDataProvider = spinDataProvider;
        }

        public bool isMet()
        {
            // Because the regex is built on first use rather than in the constructor, an invalid
            // pattern throws ArgumentException from the first isMet call.
            if (combinationRegex == null)
            {
                combinationRegex = new Regex(combination);
            }

            var paylinesGeometry = paylinesModel.Paylines;

            for (var i = 0; i < paylinesGeometry.Count; i++)
            {
                var paylineCoords = paylinesGeometry[i];

                var s = GeneratePaylineString(paylineCoords);

                var match = combinationRegex.IsMatch(s);

                if (match)
                {
                    return true;
                }
            }

            return false;
        }

        private string GeneratePaylineString(int[] paylineCoords)
        {
            // The grid is read once per payline string. Coordinate i is the row on reel i, so the
            // payline length decides how many reels are read.
            var reelGridSymbols = spinDataProvider.GetReelGridSymbols();

            var sb = new StringBuilder();

            for (var i = 0; i < paylineCoords.Length; i++)
            {
                var reelRowIndex = paylineCoords[i];

                var symbolName = reelGridSymbols[i][reelRowIndex];

                // No separator is added, so multi-character names run together. A pattern
                // therefore cannot tell "AB" followed by "C" from "A" followed by "BC".
                sb.Append(symbolName);
            }

            return sb.ToString();
        }
    }
}
