/*
 * Result for getJackpotSearch. JackpotSearchResultModel is set only on SeamHttpStatusCodes.Ok and
 * stays null on other codes.
 */
namespace Seam.SDK.jackpots.Result{
using UnityEngine;
using Seam.SDK.Core;
using Seam.SDK.jackpots.Model;

    public class GetJackpotSearchResult : SeamBaseResult
    {
        public GetJackpotSearchResult() { }

        public JackpotSearchResultModel  JackpotSearchResultModel {get;set;}

    }
}
