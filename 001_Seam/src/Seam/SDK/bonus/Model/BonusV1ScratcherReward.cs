using Seam.SDK.Utils.Json;
using System;


namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// A single reward entry; percent is a double, reward an integer amount.
    /// </summary>
    [JsonSerialization]
    public class BonusV1ScratcherReward
    {
        /// <summary>
        /// 승리 시 보상을 획득할 확률
        /// </summary>
        public Nullable<double> percent {get; set;}

        /// <summary>
        /// 보상 값
        /// </summary>
        public Nullable<int> reward {get; set;}

        /// <summary>
        /// 보상의 종류
        /// - freeSpin
        /// - coin
        /// </summary>
        public string rewardType {get; set;}
    }
}
