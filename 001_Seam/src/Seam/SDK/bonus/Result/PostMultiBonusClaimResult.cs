using Seam.SDK.Core;
using Seam.SDK.bonus.Model;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// 유저의 복합 보너스 수령 결과 객체
    /// </summary>
    public class PostMultiBonusClaimResult : SeamBaseResult
    {
        /// <summary>
        /// Multi 보너스 클레임
        /// </summary>
        public BonusV1MultiBonusClaim BonusV1MultiBonusClaim { get; set; }
    }
}
