using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// Scratcher 설정을 Key로 조회 결과 객체
    /// </summary>
    public class GetBonusScratcherConfigKeyResult : SeamBaseResult
    {
        /// <summary>
        /// Bonus Scratcher 설정 데이터
        /// </summary>
        public BonusV1ScratcherConfig BonusV1ScratcherConfig { get; set; }
    }
}
