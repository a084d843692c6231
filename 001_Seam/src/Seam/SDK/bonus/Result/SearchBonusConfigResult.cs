using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// 보너스 설정 검색 결과 객체
    /// </summary>
    public class SearchBonusConfigResult : SeamBaseResult
    {
        /// <summary>
        /// Bonus 설정 검색 결과 데이터
        /// </summary>
        public BonusV1BonusConfigSearch BonusV1BonusConfigSearch { get; set; }
    }
}
