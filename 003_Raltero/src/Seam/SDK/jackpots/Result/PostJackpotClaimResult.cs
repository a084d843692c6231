/*
 * Result for postJackpotClaim. JackpotClaimModel is filled only on SeamHttpStatusCodes.Ok and
 * stays null otherwise.
 */
namespace Seam.SDK.jackpots.Result{
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.jackpots.Model;

    public class PostJackpotClaimResult : SeamBaseResult
    {
        public PostJackpotClaimResult() { }

        public JackpotClaimModel  JackpotClaimModel {get;set;}

    }
}
