using Seam.SDK.Utils.Json;

namespace Seam.SDK.bonus.Model
{
    /// <summary>
    /// Outcome of one multi bonus claim: the amount awarded and its prize type.
    /// </summary>
    [JsonSerialization]
    public class BonusV1MultiBonusClaim
    {
        /// <summary>
        /// 정산받은 보상 값 입니다.
        /// </summary>
        public int awarded { get; set; }

        /// <summary>
        /// 정산받은 보상 종류입니다.
        /// - mega
        /// - grand
        /// - major
        /// - minor
        /// - mini
        /// </summary>
        public string type { get; set; }
    }
}
