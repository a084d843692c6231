/*
 * Result for deleteJackpotDelete; it adds nothing, so callers read only the inherited
 * SeamResponse.
 */
namespace Seam.SDK.jackpots.Result{
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.jackpots.Model;

    public class DeleteJackpotDeleteResult : SeamBaseResult
    {
        public DeleteJackpotDeleteResult() { }

    }
}
