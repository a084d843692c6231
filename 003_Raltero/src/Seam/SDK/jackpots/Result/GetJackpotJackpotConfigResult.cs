/*
 * Result for getJackpotJackpotConfig. JackpotConfigModel is set only when the code equals
 * SeamHttpStatusCodes.Ok, and stays null otherwise.
 */
namespace Seam.SDK.jackpots.Result{
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.jackpots.Model;

    public class GetJackpotJackpotConfigResult : SeamBaseResult
    {
        public GetJackpotJackpotConfigResult() { }

        public JackpotConfigModel  JackpotConfigModel {get;set;}

    }
}
