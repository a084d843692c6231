using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// 유저의 Scratcher 조회 결과 객체
    /// </summary>
    public class GetMyNextScratcherResult : SeamBaseResult
    {
        /// <summary>
        /// Bonus Scratcher 데이터
        /// </summary>
        public BonusV1Scratcher BonusV1Scratcher { get; set; }
    }
}
