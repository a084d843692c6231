using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// Result of updating a bonus config, carrying the updated config.
    /// </summary>
    public class UpdateBonusConfigResult : SeamBaseResult
    {
        /// <summary>
        /// 보너스 설정 결과 객체
        /// </summary>
        public BonusV1BonusConfig BonusV1BonusConfig { get; set; }
    }
}
