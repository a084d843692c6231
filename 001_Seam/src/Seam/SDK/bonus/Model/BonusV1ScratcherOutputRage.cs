using Seam.SDK.Utils.Json;
using System;


namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// Output range with start, end and multiplier; each bound may be null independently.
    /// </summary>
    [JsonSerialization]
    public class BonusV1ScratcherOutputRage
    {
        /// <summary>
        /// 범위
        /// 시작
        /// </summary>
        public Nullable<int> start {get; set;}

        /// <summary>
        /// 범위
        /// 끝
        /// </summary>
        public Nullable<int> end {get; set;}

        /// <summary>
        /// 승리 시 보상 획득 배율
        /// </summary>
        public Nullable<int> multiplier {get; set;}
    }
}
