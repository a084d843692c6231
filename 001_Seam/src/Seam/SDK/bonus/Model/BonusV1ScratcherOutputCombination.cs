using Seam.SDK.Utils.Json;
using System;


namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// One output combination pairing a payout with a win multiplier; both may be null.
    /// </summary>
    [JsonSerialization]
    public class BonusV1ScratcherOutputCombination
    {
        /// <summary>
        /// 보상 지급 비율
        /// </summary>
        public Nullable<int> payout {get; set;}

        /// <summary>
        /// 승리 시 보상 획득 배율
        /// </summary>
        public Nullable<int> multiplier {get; set;}
    }
}
