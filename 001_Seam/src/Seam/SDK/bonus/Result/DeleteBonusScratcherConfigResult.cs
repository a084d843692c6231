using Seam.SDK.Core;

namespace Seam.SDK.bonus.Result
{
    /// <summary>
    /// Scratcher 설정 삭제 결과 객체
    /// </summary>
    public class DeleteBonusScratcherConfigResult : SeamBaseResult
    {
    }
}
