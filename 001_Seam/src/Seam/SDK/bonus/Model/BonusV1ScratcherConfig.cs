using Seam.SDK.Utils.Json;
using System;
using System.Collections.Generic;


namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// Scratcher config; every numeric field is nullable, so a missing field deserializes to null
    /// instead of zero. Win and lose rewards are separate lists, and outputCombinations and
    /// outputRage describe payouts and ranges.
    /// </summary>
    [JsonSerialization]
    public class BonusV1ScratcherConfig
    {
        /// <summary>
        /// 보너스 Scratcher 설정 ID
        /// </summary>
        public String _id {get; set;}

        /// <summary>
        /// 보너스 Scratcher Key
        /// </summary>
        public String key {get; set;}

        /// <summary>
        /// 보너스 Scratcher 활성화 여부
        /// 
        /// true : 활성화
        /// false : 비활성화
        /// </summary>
        public Nullable<Boolean> enabled {get; set;}

        /// <summary>
        /// 보너스 Scratcher 설명
        /// </summary>
        public String description {get; set;}

        /// <summary>
        /// 승리 확률
        /// </summary>
        public Nullable<int> winPercent {get; set;}

        /// <summary>
        /// 승리 가능한 보상 목록
        /// </summary>
        public List<BonusV1ScratcherReward> winRewards {get; set;}

        /// <summary>
        /// 패배시 보상 목록
        /// </summary>
        public List<BonusV1ScratcherReward> loseRewards {get; set;}

        /// <summary>
        /// 승리 조합
        /// </summary>
        public List<BonusV1ScratcherOutputCombination> outputCombinations {get; set;}

        /// <summary>
        /// 배출 범위
        /// </summary>
        public BonusV1ScratcherOutputRage outputRage {get; set;}
    }
}
