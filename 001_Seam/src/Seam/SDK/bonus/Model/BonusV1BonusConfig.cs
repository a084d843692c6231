using Seam.SDK.Utils.Json;
using System;


namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// Bonus config as serialized; enabled is nullable, so an absent value stays null rather than
    /// false. The value holds the interval, streak and prize settings.
    /// </summary>
    [JsonSerialization]
    public class BonusV1BonusConfig
    {
        /// <summary>
        /// 보너스 설정 ID
        /// </summary>
        public String _id { get; set; }

        /// <summary>
        /// 보너스 Key
        /// </summary>
        public String key { get; set; }

        /// <summary>
        /// 보너스 활성화 여부
        /// 
        /// true : 활성화
        /// false : 비활성화
        /// </summary>
        public Nullable<Boolean> enabled { get; set; }

        /// <summary>
        /// 보너스 설정 유형
        /// BONUS_CONFIG | SCRATCHER
        /// </summary>
        public String type { get; set; }

        /// <summary>
        /// 보너스 설정 설명
        /// </summary>
        public String description { get; set; }

        /// <summary>
        /// 보너스 설정 값
        /// </summary>
        public BonusV1BonusConfigValue value { get; set; }
    }
}
