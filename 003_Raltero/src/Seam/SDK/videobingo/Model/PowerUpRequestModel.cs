using Seam.SDK.Utils.Json;

namespace Seam.SDK.videobingo.Model
{
    /// <summary>
    /// Request body for applying a power-up during a round; the wild number is sent as an int.
    /// </summary>
    [JsonSerialization]
    public class PowerUpRequestModel
    {
        public PowerUpRequestModel()
        {
        }

        public int? betUnit { get; set; }

        public int? cardCount { get; set; }

        public bool? applyWildBall { get; set; }

        public int? wildNumber { get; set; }

        public bool? applyGuaranteedSingleDaub { get; set; }

        public bool? applyGuaranteedDoubleDaub { get; set; }

        public string powerUpType { get; set; }

        public bool? applyExtraBall { get; set; }
    }
}
