using Seam.SDK.Core;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// 유저의 복합 보너스 삭제 결과 객체
    /// </summary>
    public class DeleteMultiBonusResult : SeamBaseResult
    {
    }
}
