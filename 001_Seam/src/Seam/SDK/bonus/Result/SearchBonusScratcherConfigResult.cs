using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// Scratcher 설정 검색 결과 객체
    /// </summary>
    public class SearchBonusScratcherConfigResult : SeamBaseResult
    {
        /// <summary>
        /// Bonus Scratcher 설정 검색 결과 데이터
        /// </summary>
        public BonusV1ScratcherConfigSearch BonusV1ScratcherConfigSearch { get; set; }
    }
}
