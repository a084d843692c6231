using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// 유저의 복합 보너스 조회 결과 객체
    /// </summary>
    public class GetMultiBonusDataResult : SeamBaseResult
    {
        /// <summary>
        /// Multi Bonus 데이터
        /// </summary>
        public BonusV1MultiBonus BonusV1MultiBonus { get; set; }
    }
}
