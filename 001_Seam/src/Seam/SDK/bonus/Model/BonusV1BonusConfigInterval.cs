using Seam.SDK.Utils.Json;
using System;


namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// Reward interval; value is a double, so fractional intervals such as 1.5 of a unit are
    /// representable.
    /// </summary>
    [JsonSerialization]
    public class BonusV1BonusConfigInterval
    {
        /// <summary>
        /// 처음 접근했을 때 보상을 지급합니다.
        /// </summary>
        public Nullable<bool> absolute { get; set; }

        /// <summary>
        /// 범위 값
        /// </summary>
        public double value { get; set; }

        /// <summary>
        /// 범위 단위
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 일, 월, 주, 시의 기준이 되는 타임존
        /// </summary>
        public string timezone { get; set; }
    }
}
