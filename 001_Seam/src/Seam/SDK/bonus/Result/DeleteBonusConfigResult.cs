using Seam.SDK.Core;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// 보너스 설정 삭제 결과 객체
    /// </summary>
    public class DeleteBonusConfigResult : SeamBaseResult
    {
    }
}
