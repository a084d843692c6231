using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// 보너스 설정 조회 결과 객체
    /// </summary>
    public class ReadBonusConfigResult : SeamBaseResult
    {
        /// <summary>
        /// Bonus 설정 데이터
        /// </summary>
        public BonusV1BonusConfig BonusV1BonusConfig { get; set; }
    }
}
