using Seam.SDK.Utils.Json;
using System;
using System.Collections.Generic;


namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// Config value; prizes is an untyped map, so callers must cast each entry themselves.
    /// </summary>
    [JsonSerialization]
    public class BonusV1BonusConfigValue
    {
        /// <summary>
        /// 보너스 보상 주기
        /// </summary>
        public BonusV1BonusConfigInterval interval { get; set; }

        /// <summary>
        /// 되돌아가기 활성화 여부
        /// 
        /// true :  마지막 보상 배열
        /// false : 첫번째 보상 배열
        /// </summary>
        public Nullable<Boolean> streakCyclic { get; set; }

        /// <summary>
        /// 보상 주기마다 적용되는 보상의 퍼센테이지
        /// </summary>
        public List<double> streakMultipliers { get; set; }

        /// <summary>
        /// 유저 레벨에 따른 보상 값
        /// </summary>
        public String loyaltyMultiplier { get; set; }

        /// <summary>
        /// 보상 값
        /// </summary>
        public Dictionary<String, Object> prizes { get; set; }
    }
}
