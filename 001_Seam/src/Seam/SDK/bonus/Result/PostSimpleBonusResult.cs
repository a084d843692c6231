using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// 유저의 단순 보너스 수령 결과 객체
    /// </summary>
    public class PostSimpleBonusResult : SeamBaseResult
    {
        /// <summary>
        /// Simple Bonus 데이터
        /// </summary>
        public BonusV1SimpleBonus BonusV1SimpleBonus { get; set; }
    }
}
