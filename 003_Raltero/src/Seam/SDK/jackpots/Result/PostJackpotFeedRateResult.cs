/*
 * Result for postJackpotFeedRate; it carries only the inherited SeamResponse and no parsed body.
 */
namespace Seam.SDK.jackpots.Result{
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.jackpots.Model;

    public class PostJackpotFeedRateResult : SeamBaseResult
    {
        public PostJackpotFeedRateResult() { }

    }
}
