using Seam.SDK.Utils.Json;

namespace Seam.SDK.videobingo.Model
{
    /// <summary>
    /// Request body for playing a video bingo round; nullable fields let unset values stay distinct from zero or false.
    /// </summary>
    [JsonSerialization]
    public class PlayBingoRequestModel
    {
        public PlayBingoRequestModel()
        {
        }

        public int? betUnit { get; set; }

        public int? cardCount { get; set; }

        public bool? isWildBallSelected { get; set; }

        public bool? isBonusPatternSelected { get; set; }

        public bool? isExtraPatternSelected { get; set; }

        public bool? applyFTUE { get; set; }

        public bool? isFreeRoundSelected { get; set; }

        public string gameVersion { get; set; }
    }
}
