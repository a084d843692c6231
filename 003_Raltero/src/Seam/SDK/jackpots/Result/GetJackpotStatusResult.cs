/*
 * Result for getJackpotStatus. JackpotStatusModel is filled only on SeamHttpStatusCodes.Ok and is
 * null otherwise.
 */
namespace Seam.SDK.jackpots.Result{
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.jackpots.Model;

    public class GetJackpotStatusResult : SeamBaseResult
    {
        public GetJackpotStatusResult() { }

        public JackpotStatusModel  JackpotStatusModel {get;set;}

    }
}
