/*
 * Meta bingo engine config read from JSON. It adds the bingo patterns, tokens per bingo, maximum
 * bingo count and the bonus for finishing; the C# names differ from the JSON keys given in each
 * attribute.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta
{
    public class VBMetaBingoEngine : VBMetaGameEngine
    {
        [JsonProperty("bingoPatterns")] public List<Pattern> patterns;
        [JsonProperty("winPerBingo")] public int bingoTokenAmount;
        [JsonProperty("maxBingoCount")] public int maxProgress;
        [JsonProperty("megaPrize")] public int metaGameCompleteBonusTokens;


        public override string ToString()
        {
            var parentToStringResult = base.ToString();

            // Null patterns fall back to an empty list, so the output ends with "bingoPatterns: "
            // followed by nothing.
            var patternToStringResult = patterns?.Select(p => p.ToString()) ?? new List<string>();
            return
                string.Format("{{{0}, winPerBingo: {1}, maxBingoCount: {2}, megaPrize: {3}, bingoPatterns: {4}}}",
                    parentToStringResult, bingoTokenAmount, maxProgress, metaGameCompleteBonusTokens,
                    string.Join(", ", patternToStringResult.ToArray()));
        }
    }
}
