using Seam.SDK.Utils.Json;
using System;
using System.Collections.Generic;


namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// Scratcher
    /// </summary>
    [JsonSerialization]
    public class BonusV1Scratcher
    {
        /// <summary>
        /// Scratcher ID
        /// </summary>
        public String _id {get; set;}

        /// <summary>
        /// User ID
        /// </summary>
        public String userId {get; set;}

        /// <summary>
        /// OPEN | CLOSED | CLAIMED | EXPIRED | LISTED
        /// </summary>
        public String status {get; set;}

        /// <summary>
        /// 보상 정보
        /// </summary>
        public BonusV1ScratcherReward reward {get; set;}

        /// <summary>
        /// 승리 여부
        /// </summary>
        public Nullable<Boolean> isWin {get; set;}

        /// <summary>
        /// 메타데이터
        /// </summary>
        public Dictionary<String, Object> metadata {get; set;}

        /// <summary>
        /// 승리시 배율
        /// </summary>
        public Nullable<double> multiplier {get; set;}

        /// <summary>
        /// 스크래치 값
        /// </summary>
        public List<double> values {get; set;}
    }
}
