using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// Result of updating a scratcher config, carrying the updated config data.
    /// </summary>
    public class UpdateBonusScratcherConfigResult : SeamBaseResult
    {
        /// <summary>
        /// Bonus Scratcher 설정 데이터
        /// </summary>
        public BonusV1ScratcherConfig BonusV1ScratcherConfig { get; set; }
    }
}
