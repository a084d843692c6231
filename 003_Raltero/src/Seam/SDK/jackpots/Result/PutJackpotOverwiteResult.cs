/*
 * Result for putJackpotOverwite. JackpotModel is set only on SeamHttpStatusCodes.Ok and is null
 * otherwise.
 */
namespace Seam.SDK.jackpots.Result{
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.jackpots.Model;

    public class PutJackpotOverwiteResult : SeamBaseResult
    {
        public PutJackpotOverwiteResult() { }

        public JackpotModel  JackpotModel {get;set;}

    }
}
