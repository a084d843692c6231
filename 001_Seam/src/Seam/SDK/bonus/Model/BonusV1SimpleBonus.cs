using Seam.SDK.Utils.Json;
using System;

namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// Simple bonus status; times are non-nullable, so a missing value reads as DateTime.MinValue.
    /// </summary>
    [JsonSerialization]
    public class BonusV1SimpleBonus
    {
        /// <summary>
        /// 조회한 시간
        /// ISO 8601
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime currentTime { get; set; }

        /// <summary>
        /// 다음 입장 가능한 시간
        /// ISO 8601
        /// </summary>
        [JsonIsoDateTimeConverter]
        public DateTime nextTime { get; set; }

        /// <summary>
        /// 입장 가능 여부
        /// </summary>
        public bool ready { get; set; }

        /// <summary>
        /// Claim outcome fields are nullable and stay null when the response omits them.
        /// </summary>
        public Nullable<int> bonusWon {get; set;}

        public String awardedType {get; set;}

        public Nullable<int> awardedBonus {get; set;}

        public Nullable<int> streak {get; set;}

        public Nullable<double> streakMultiplier {get; set;}

        public Nullable<double> loyaltyMultiplier {get; set;}
    }
}
