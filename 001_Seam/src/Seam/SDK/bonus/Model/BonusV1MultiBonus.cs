using Seam.SDK.Utils.Json;
using System;
using System.Collections.Generic;

namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// Multi bonus status; the DateTime fields are not nullable, so an absent time reads as
    /// DateTime.MinValue.
    /// </summary>
    [JsonSerialization]
    public class BonusV1MultiBonus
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
        /// 지금까지 정산되지 않은 Mega Wins
        /// </summary>
        public int upTo { get; set; }

        /// <summary>
        /// Prize entries keyed by name; values are untyped and need casting by callers.
        /// </summary>
        public Dictionary<String, Object> prizes { get; set; }
    }
}
