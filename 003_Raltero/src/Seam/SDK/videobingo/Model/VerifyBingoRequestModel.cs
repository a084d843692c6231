/*
 * Request body for video bingo verification: bet unit, card count, a verify flag, the daubed balls
 * as a single string, and two pattern-selection flags, all nullable.
 */
using Seam.SDK.Utils.Json;

namespace Seam.SDK.videobingo.Model
{
    [JsonSerialization]
    public class VerifyBingoRequestModel
    {
        public VerifyBingoRequestModel()
        {
        }

        public int? betUnit { get; set; }

        public int? cardCount { get; set; }

        public bool? verifyBingo { get; set; }

        public string daubedBallList { get; set; }

        public bool? isBonusPatternSelected { get; set; }

        public bool? isExtraPatternSelected { get; set; }
    }
}
