using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// Scratcher 클레임 수령 결과 객체
    /// </summary>
    public class PostBonusScratcherClaimResult : SeamBaseResult
    {
        /// <summary>
        /// Bonus Scratcher 데이터
        /// </summary>
        public BonusV1Scratcher BonusV1Scratcher { get; set; }
    }
}
