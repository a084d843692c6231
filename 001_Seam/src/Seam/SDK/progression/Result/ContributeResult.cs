/*
 * Result passed to the contribute callback; it adds to the base result the progression parsed from
 * an Ok reply.
 */
using Seam.SDK.Core;
using Seam.SDK.progression.Model;


namespace Seam.SDK.progression.Result {
    public class ContributeResult : SeamBaseResult
    {
        public ContributeResult() {}
        public ProgressionV1MyProgressionModel ProgressionV1MyProgressionModel { get; set; }
    }
}
